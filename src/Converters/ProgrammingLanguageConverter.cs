using Newtonsoft.Json.Converters;

namespace Messages.Converters
{
    /// <summary>
    /// Writes a programming language by name and reads it back by name or number.
    /// </summary>
    public sealed class ProgrammingLanguageConverter : StringEnumConverter
    {
    }
}
