/*
 * Classifies Stage values: IsFinished is true for Done, Aborted and Failed, and IsProcessing is
 * true for Enqueued, VFSSetup, Initialize, Precheck, Scan and Finalize. A stage named in neither
 * switch gets false from both methods.
 */
using System.Runtime.CompilerServices;

namespace Messages.DataContracts.Enums
{
    public static class StageExtensions
    {
        /// <summary>
        /// AggressiveInlining asks the JIT to inline these small switches at their call sites.
        /// </summary>
        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsFinished(this Stage stage)
        {
            switch (stage)
            {
                case Stage.Done:
                case Stage.Aborted:
                case Stage.Failed:
                    return true;
                default:
                    return false;
            }
        }

        [MethodImpl(MethodImplOptions.AggressiveInlining)]
        public static bool IsProcessing(this Stage stage)
        {
            switch (stage)
            {
                case Stage.Enqueued:
                case Stage.VFSSetup:
                case Stage.Initialize:
                case Stage.Precheck:
                case Stage.Scan:
                case Stage.Finalize:
                    return true;
                default:
                    return false;
            }
        }
    }
}
