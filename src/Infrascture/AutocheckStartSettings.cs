/*
 * Start settings for an autocheck run: a scan target plus a run timeout, which defaults to 2500
 * when the caller omits it.
 */
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class AutocheckStartSettings : IStartServiceSettings
    {
        public AutocheckStartSettings(string scanTarget, int runTimeout = 2500)
        {
            ScanTarget = scanTarget;
            RunTimeout = runTimeout;
        }

        [Key(0)]
        public string ScanTarget { get; }

        [Key(1)]
        public int RunTimeout { get; }
    }
}
