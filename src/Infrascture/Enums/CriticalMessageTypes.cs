/*
 * Holds a fixed set of two message types, SaveGlobalSettings and GlobalSettings. The static
 * constructor builds it once, before first use.
 */
using System.Collections.Generic;

namespace Messages.Infrascture.Enums
{
    public static class CriticalMessageTypes
    {
        public static IReadOnlyCollection<MessageType> Items { get; }

        static CriticalMessageTypes()
        {
            Items = new[]
            {
                MessageType.SaveGlobalSettings,
                MessageType.GlobalSettings
            };
        }
    }
}
