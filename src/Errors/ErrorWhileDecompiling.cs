/*
 * Carries one file path, settable after construction, which equality and both hashes treat without
 * regard to case.
 */
using System;
using MessagePack;
using Newtonsoft.Json;
using Utilities.Common;
using Utilities.Common.Extensions;

namespace Messages.Errors
{
    /// <summary>
    ///     Represents an error that occured while decompiling.
    /// </summary>
    [MessagePackObject]
    public sealed class ErrorWhileDecompiling : ErrorBase, IEquatable<ErrorBase>
    {
        #region Construction

        [JsonConstructor]
        [SerializationConstructor]
        public ErrorWhileDecompiling(string fileToDecompile)
        {
            FileToDecompile = fileToDecompile;
        }

        #endregion

        #region Properties

        /// <summary>
        /// The JSON name matches the constructor parameter, so reading fills it through the
        /// constructor; MessagePack stores it at position 0.
        /// </summary>
        [JsonProperty("fileToDecompile")]
        [Key(0)]
        public string FileToDecompile { get; set; }

        [JsonIgnore]
        [IgnoreMember]
        public override bool HasContent => true;

        #endregion

        /// <summary>
        /// Case-insensitive hashing lines up with the ignore-case Equals: "Lib\App.dll" and
        /// "lib\app.DLL" get one hash and compare equal.
        /// </summary>
        public override int GetHashCode() => new HashCode(base.GetHashCode()).Add(FileToDecompile, StringComparer.OrdinalIgnoreCase);
        bool IEquatable<ErrorBase>.Equals(ErrorBase other) => other is ErrorWhileDecompiling error && FileToDecompile.OrdinalIgnoreCaseEquals(error.FileToDecompile);
        public override HashCodeComputer ComputeHash(HashCodeComputer computer) => base.ComputeHash(computer).Add(FileToDecompile, allowCaseDifferences: true);
    }
}
