/*
 * MessagePack message that wraps a single ScanError, stored under integer key 0 and written
 * through ScanErrorFormatter instead of the resolver's default formatter.
 */
using MessagePack;
using Messages.DataContracts;
using Messages.Formatters;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class AutocheckErrorDetectedMessage
    {
        [SerializationConstructor]
        public AutocheckErrorDetectedMessage( ScanError error)
        {
            Error = error;
        }

        [Key(0)]
        [MessagePackFormatter(typeof(ScanErrorFormatter))]
        public ScanError Error { get; }
    }
}
