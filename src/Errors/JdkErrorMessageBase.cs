using System;
using MessagePack;

namespace Messages.Errors
{
    /// <summary>
    /// Base for errors whose text holds the %bit% placeholder.
    /// </summary>
    [MessagePackObject]
    public abstract class JdkErrorMessageBase : ErrorBase
    {
        #region Methods

        /// <summary>
        ///     Converts in the textual content any occurrence of the '%bit%' placeholder to the current operating system bit-ness.
        /// </summary>
        /// <returns>A value representing the converted content.</returns>
        protected string ConvertBit(string content)
        {
            if (string.IsNullOrEmpty(content)) { return content; }
            // Uses the bitness of the operating system, not of the process, so a 32-bit process on
            // 64-bit Windows gets "64".
            string bitness = Environment.Is64BitOperatingSystem ? "64" : "32";
            return content.Replace("%bit%", bitness);
        }

        #endregion
    }
}
