/*
 * Payload-free error that opts into built-in localization; equality holds for any instance of the
 * same type.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.Errors
{
    [MessagePackObject]
    public sealed class ContinuationIncrementalScanInvalid : ErrorBase, IEquatable<ErrorBase>
    {
        #region Private Methods

        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is ContinuationIncrementalScanInvalid;

        #endregion

        #region Properties

        /// <summary>
        /// Computed rather than stored, so it is left out of both JSON and MessagePack output.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public override bool UseLocalization => true;

        #endregion
    }
}
