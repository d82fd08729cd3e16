/*
 * Start settings for a scan: a target plus four options. Only scanTarget is required; the others
 * default to a run timeout of 2500 and three false flags. Keys 0 to 4 follow the constructor's
 * parameter order.
 */
using MessagePack;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class ScanStartSettings : IStartServiceSettings
    {
        public ScanStartSettings(string scanTarget, int runTimeout = 2500, bool scanAlreadyStored = false, bool waitPrepeareProject = false, bool delayСompletion = false)
        {
            RunTimeout = runTimeout;
            ScanTarget = scanTarget;
            ScanAlreadyStored = scanAlreadyStored;
            WaitPrepeareProject = waitPrepeareProject;
            DelayСompletion = delayСompletion;
        }

        [Key(0)]
        public string ScanTarget { get; }

        [Key(1)]
        public int RunTimeout { get; }

        [Key(2)]
        public bool ScanAlreadyStored { get; }

        [Key(3)]
        public bool WaitPrepeareProject { get; }

        [Key(4)]
        public bool DelayСompletion { get; }
    }
}
