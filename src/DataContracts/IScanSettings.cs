/*
 * Top-level scan settings that expose typed views for each scan kind alongside Id, Name and mail
 * parameters. The interface supports equality, cloning and updating from another instance.
 * MessagePack Union tag 0 resolves it to ScanSettings.
 */
using MessagePack;
using Messages.AI2;
using System;

namespace Messages.DataContracts
{
    [Union(0, typeof(ScanSettings))]
    public interface IScanSettings : IEquatable<IScanSettings>
    {
       Guid Id { get; }

        string Name { get; set; }

        /// <summary>
        /// The views are get-only and marked IgnoreMember. Of the members declared here, only Id,
        /// Name and ReportMailSenderParameters reach the MessagePack form.
        /// </summary>
        [IgnoreMember]
        ISourceScanSettings Source { get; }

        [IgnoreMember]
        IJavaSettings Java { get; }

        [IgnoreMember]
        ICSharpSettings DotNet { get; }

        [IgnoreMember]
        IJavaScriptSettings JavaScript { get; }

        [IgnoreMember]
        IPhpSettings PHP { get; }

        [IgnoreMember]
        IBinarySettings Binary { get; }


        [IgnoreMember]
        IPmTaintSettings PmTaint { get; }

        [IgnoreMember]
        IConfigSettings Configuration { get; }

        [IgnoreMember]
        IFingerprintSettings Fingerprint { get; }

        [IgnoreMember]
        IDependencyCheckSettings DependencyCheck { get; }

        [IgnoreMember]
        IBlackBoxSettings BlackBox { get; }

        [IgnoreMember]
        ICommonSettings Common { get; }

        ReportMailSenderParameters ReportMailSenderParameters { get; set; }

        IScanSettings Clone(bool asCopy = false);
        void UpdateFrom(IScanSettings settings);
    }
}
