/*
 * Immutable pair of a scan error id and a project id, both set once in the constructor.
 */
using System;

namespace Messages.Infrascture
{
    public sealed class GetScanErrorInfo
    {
        public GetScanErrorInfo(Guid scanErrorId, Guid projectId)
        {
            ScanErrorId = scanErrorId;
            ProjectId = projectId;
        }

        public Guid ScanErrorId { get; }

        public Guid ProjectId { get; }
    }
}
