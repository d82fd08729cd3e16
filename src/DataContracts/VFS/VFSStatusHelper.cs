using Messages.DataContracts.Core.VFS;
using Messages.DataContracts.Enums;

namespace Messages.DataContracts.VFS
{
    /// <summary>
    /// Helper of different logic with <see cref="ScanAppType"/> needed for calculation project progress graph or node status
    /// </summary>
    public static class VFSStatusHelper
    {
        /// <summary>
        /// Counts the set bits of i in parallel bit groups instead of looping; for example 0b1011
        /// gives 3.
        /// </summary>
        public static int NumberOfSetBits(int i)
        {
            i -= ((i >> 1) & 0x55555555);
            i = (i & 0x33333333) + ((i >> 2) & 0x33333333);
            return (((i + (i >> 4)) & 0x0F0F0F0F) * 0x01010101) >> 24;
        }

        public static NodeStatus GetNodeStatus(this ScanAppType inQueue, ScanAppType inProgress, ScanAppType completed)
        {
            // If no app int the queue
            if (inQueue == ScanAppType.None)
            {
                return NodeStatus.Scanned;
            }
            // if queued app is in progress but not completed, it's possibly failed
            if ((inQueue ^ completed ^ inProgress) == inQueue)
            {
                return NodeStatus.Unknown;
            }
            // if any queued app is currently scanning
            if ((inQueue ^ completed | inProgress) != 0)
            {
                return NodeStatus.Processing;
            }
            // otherwise node is scanned
            return NodeStatus.Scanned;
        }

        /// <summary>
        /// Percentage of apps done, taken from bit counts. For example, 1 of 3 bits gives 33.33,
        /// which the cast truncates to 33. An empty total means nothing is left, so it reports 100.
        /// </summary>
        public static short Progress(this ScanAppType total, ScanAppType comleted)
        {
            // if no apps needed to be checked
            if (total == ScanAppType.None)
            {
                return 100;
            }
            var totalNumber = NumberOfSetBits((int) total);
            return (short)((decimal)NumberOfSetBits((int)comleted)/totalNumber*100);
        }

        public static void UpdateNodeStatus(this Node node, NodeStatus status, ScanAppType core)
        {
            // Any other status, such as Unknown, leaves the node as it is.
            switch (status)
            {
                case NodeStatus.Scanned:
                    node.SetScannedByCore(core);
                    break;
                case NodeStatus.Processing:
                    node.SetScanningByCore(core);
                    break;
            }
        }
    }
}
