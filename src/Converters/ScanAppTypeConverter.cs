using Newtonsoft.Json.Converters;

namespace Messages.Converters
{
    /// <summary>
    /// Writes the scan application types by name and reads them back by name or number.
    /// </summary>
    public sealed class ScanAppTypeConverter : StringEnumConverter
    {
    }
}
