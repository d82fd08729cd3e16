/*
 * Wraps black-box settings in a struct for MessagePack. A default instance of the struct holds a
 * null BlackBox.
 */
using MessagePack;
using Messages.DataContracts;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public struct BlackBoxDecryptedMessage
    {
        public BlackBoxDecryptedMessage(IBlackBoxSettings blackBox)
        {
            BlackBox = blackBox;
        }

        [Key(0)]
        public IBlackBoxSettings BlackBox { get; }
    }
}
