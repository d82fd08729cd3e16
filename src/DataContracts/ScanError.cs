/*
 * Builds and carries scan error records. The abstract ScanError holds the fields and a SHA-1
 * content hash, and ScanError<T> fixes the concrete ErrorBase type for serialization and equality.
 * The static constructor maps each ErrorBase.SealedHeirs entry to a closed ScanError<T> type under
 * the same key. Create resolves the type, fetches or emits a cached delegate that calls the
 * matching ScanError<T> constructor, hashes the content and invokes the delegate with a fresh Id.
 * The constructor taking a ScanResult computes the same hash sequence itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection.Emit;
using System.Security.Cryptography;
using AI.Reflection;
using Messages.AI3;
using Messages.Errors;
using Utilities.Common;
using MessagePack;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;

namespace Messages.DataContracts
{
    [MessagePackObject]
    public abstract class ScanError : IScanError<ErrorBase>
    {
        /// <summary>
        /// Guards only the write into _scanErrorCtors. Reads of the cache go without it.
        /// </summary>
        private static readonly object _locker;

        /// <summary>
        /// Cache of emitted constructor delegates keyed by error type name. Each delegate takes the
        /// eleven ScanError&lt;T&gt; constructor arguments, with the error typed as ErrorBase.
        /// </summary>
        private static IDictionary<string, Func<Guid, byte[], Guid, string, ErrorBase, string, Stage, WorkType, string, bool, ErrorLevel, ScanError>>
            _scanErrorCtors { get; }

        static ScanError()
        {
            Type thisType = typeof(ScanError<>);
            // MakeGenericType checks the constraints on T. Any SealedHeirs value that is not an
            // ErrorBase implementing IEquatable<ErrorBase> makes this constructor throw, and every
            // later use of ScanError then fails. Example: a key "Foo" mapped to type Foo yields
            // "Foo" mapped to ScanError<Foo>.
            SealedHeirs = ErrorBase.SealedHeirs.ToDictionary(x => x.Key, x => thisType.MakeGenericType(x.Value));

            _scanErrorCtors = new ConcurrentDictionary<string, Func<Guid, byte[], Guid, string, ErrorBase, string, Stage, WorkType, string, bool, ErrorLevel, ScanError>>();
            _locker = new object();
        }

        public static IReadOnlyDictionary<string, Type> SealedHeirs { get; }

        public static ScanError Create(
            [NotNull] IErrorInfo<ErrorBase> errorInfo,
            Guid scanResultId,
            Stage scanStage,
            WorkType workType
        )
        {
            // The type found here is looked up again by its Name in the overload below, so a key
            // that differs from its type's Name passes this check but fails that one.
            if (!ErrorBase.SealedHeirs.TryGetValue(errorInfo.ErrorType, out Type errorType))
            {
                throw new ArgumentException($"Unknown error type '{errorInfo.ErrorType}'.");
            }

            return Create(
                errorType,
                errorInfo.Error,
                scanResultId,
                errorInfo.Message,
                scanStage,
                workType,
                errorInfo.PhysicalPath,
                errorInfo.IsCritical,
                errorInfo.Level
            );
        }

        [NotNull]
        public static ScanError Create(
            [NotNull] Type errorType,
            ErrorBase error,
            Guid scanResultId,
            [CanBeNull] string message,
            Stage scanStage,
            WorkType workType,
            string primaryFile,
            bool isCritical = false,
            ErrorLevel level = ErrorLevel.Error
        )
        {
            // errorType.Name must be a key of SealedHeirs. The value found is the closed
            // ScanError<T> whose constructor gets emitted.
            if (!SealedHeirs.TryGetValue(errorType.Name, out Type scanErrorType))
            {
                throw new ArgumentException("Not supported error argument.", nameof(error));
            }

            // Reads happen outside the lock, which the concurrent dictionary allows, while writes
            // happen inside it. Two threads may both build a delegate for a new type, but only the
            // first one is stored.
            if (!_scanErrorCtors.TryGetValue(
                errorType.Name,
                out Func<Guid, byte[], Guid, string, ErrorBase, string, Stage, WorkType, string, bool, ErrorLevel, ScanError> scanErrorFactory))
            {
                // Asks for the constructor whose fifth parameter is exactly errorType. That is the
                // T of scanErrorType when both SealedHeirs tables map this name to the same type.
                var scanErrorCtor = scanErrorType.GetConstructor(new[]
                {
                    typeof(Guid),
                    typeof(byte[]),
                    typeof(Guid),
                    typeof(string),
                    errorType,
                    typeof(string),
                    typeof(Stage),
                    typeof(WorkType),
                    typeof(string),
                    typeof(bool),
                    typeof(ErrorLevel),
                });

                // The final true skips JIT visibility checks. The parameter list mirrors the
                // delegate type so that CreateDelegate can bind it.
                var dynamicMethod = new DynamicMethod(
                    $"ErrorInfo<{errorType.Name}>_Ctor",
                    scanErrorType,
                    new[]
                    {
                        typeof(Guid),
                        typeof(byte[]),
                        typeof(Guid),
                        typeof(string),
                        typeof(ErrorBase),
                        typeof(string),
                        typeof(Stage),
                        typeof(WorkType),
                        typeof(string),
                        typeof(bool),
                        typeof(ErrorLevel),
                    },
                    true
                );

                // Pushes the eleven arguments in order and casts only the fifth from ErrorBase to
                // errorType, then calls the constructor and returns the object. Castclass lets
                // null through and throws InvalidCastException for a non-null error of another
                // type.
                dynamicMethod.GetILGenerator()
                             .Fluent()
                             .Ldarg_0()
                             .Ldarg_1()
                             .Ldarg_2()
                             .Ldarg_3()
                             .Ldarg_S(4)
                             .Castclass(errorType)
                             .Ldarg_S(5)
                             .Ldarg_S(6)
                             .Ldarg_S(7)
                             .Ldarg_S(8)
                             .Ldarg_S(9)
                             .Ldarg_S(10)
                             .Newobj(scanErrorCtor)
                             .Ret()
                             ;

                scanErrorFactory =
                    (Func<Guid, byte[], Guid, string, ErrorBase, string, Stage, WorkType, string, bool, ErrorLevel, ScanError>)dynamicMethod
                       .CreateDelegate(typeof(Func<Guid, byte[], Guid, string, ErrorBase, string, Stage, WorkType, string, bool,
                            ErrorLevel, ScanError>));

                // Checking again under the lock keeps IDictionary.Add from throwing when another
                // thread stored this name after the TryGetValue above. The thread that loses still
                // uses its own delegate for this call.
                lock (_locker)
                {
                    if (!_scanErrorCtors.ContainsKey(errorType.Name))
                    {
                        _scanErrorCtors.Add(errorType.Name, scanErrorFactory);
                    }
                }
            }

            // The hash covers, in order, the type name, the error's own contribution (skipped when
            // error is null), the scan result id bytes, the message, the stage, the work type, the
            // criticality and the level as a short. Id and primaryFile are left out, so two errors
            // that differ only in those get the same hash.
            byte[] hash = null;
            using (var hashComputer = new HashCodeComputer(new SHA1CryptoServiceProvider()))
            {
                HashCodeComputer computer = hashComputer.Add(errorType.Name);
                error?.ComputeHash(computer);
                computer.Add(scanResultId.ToByteArray())
                        .Add(message)
                        .Add((int)scanStage)
                        .Add((int)workType)
                        .Add(isCritical)
                        .Add((short)level);
                hash = hashComputer.GetHash();
            }

            // Each call gets a new Guid as Id, so equal inputs give equal Hash values but distinct
            // Ids. errorType.Name is stored as ErrorType.
            return scanErrorFactory(
                Guid.NewGuid(),
                hash,
                scanResultId,
                errorType.Name,
                error,
                message,
                scanStage,
                workType,
                primaryFile,
                isCritical,
                level
            );
        }

        /// <summary>
        /// Shared by both serializers. Every value, Hash included, is stored as given and nothing
        /// is recomputed.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ScanError(
            Guid id,
            byte[] hash,
            Guid scanResultId,
            string errorType,
            ErrorBase error,
            [CanBeNull] string message,
            Stage scanStage,
            WorkType workType,
            string primaryFile,
            bool isCritical,
            ErrorLevel level
        )
        {
            Id = id;
            Hash = hash;
            ScanResultId = scanResultId;
            ErrorType = errorType;
            Error = error;
            Message = message;
            IsCritical = isCritical;
            ScanStage = scanStage;
            WorkType = workType;
            PrimaryFile = primaryFile;
            Level = level;
        }

        /// <summary>
        /// scanResult and error must be non-null because their Id and GetType are read. ErrorType
        /// comes from the runtime type name of the error.
        /// </summary>
        public ScanError(
            ScanResult scanResult,
            ErrorBase error,
            [CanBeNull] string message,
            Stage scanStage,
            WorkType workType,
            string primaryFile,
            bool isCritical = false,
            ErrorLevel level = ErrorLevel.Error
        )
        {
            Id = Guid.NewGuid();
            ScanResultId = scanResult.Id;
            ErrorType = error.GetType().Name;
            Error = error;
            Message = message;
            IsCritical = isCritical;
            ScanStage = scanStage;
            WorkType = workType;
            PrimaryFile = primaryFile;
            Level = level;
            // Must stay last, because GetHashInternal reads the properties assigned above. Moving
            // it earlier would hash default values.
            Hash = GetHashInternal();
        }

        [Key(0)]
        public Guid Id { get; }

        [Key(1)]
        public byte[] Hash { get; }

        [Key(2)]
        public Guid ScanResultId { get; }

        [Key(3)]
        public string ErrorType { get; }

        [Key(5)]
        [JsonConverter(typeof(Converters.EscapeNullByteConverter))]
        public string Message { get; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [Key(6)]
        public Stage ScanStage { get; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [Key(7)]
        public WorkType WorkType { get; }

        /// <summary>
        /// The only settable property. It is outside the hash, so changing it leaves Hash
        /// unchanged.
        /// </summary>
        [Key(8)]
        [JsonConverter(typeof(Converters.EscapeNullByteConverter))]
        public string PrimaryFile { get; set; }

        [Key(9)]
        public bool IsCritical { get; }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        [Key(10)]
        public ErrorLevel Level { get; }

        /// <summary>
        /// Excluded from both serializers here. ScanError&lt;T&gt; exposes it typed as T under key
        /// 4, which fills the gap in this class's keys, so MessagePack writes it as the concrete
        /// type.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public ErrorBase Error { get; }

        [JsonIgnore]
        [IgnoreMember]
        public bool UseLocalization => Error?.UseLocalization ?? false;

        /// <summary>
        /// Passes Message as both arguments of FormatErrorMessage. It falls back to the raw Message
        /// when there is no Error or the formatter returns null.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public string FormattedErrorMessage => Error?.FormatErrorMessage(Message, Message) ?? Message;

        /// <summary>
        /// Uses the same field order as the hash in Create, so both construction paths give one
        /// hash for one set of values, provided ErrorType equals the name Create used.
        /// </summary>
        private byte[] GetHashInternal()
        {
            byte[] hash = null;

            using (var computer = new HashCodeComputer(new SHA1CryptoServiceProvider()))
            {
                HashCodeComputer errorComputer = computer.Add(ErrorType);
                Error?.ComputeHash(errorComputer);
                errorComputer.Add(ScanResultId.ToByteArray())
                             .Add(Message)
                             .Add((int)ScanStage)
                             .Add((int)WorkType)
                             .Add(IsCritical)
                             .Add((short)Level);
                hash = errorComputer.GetHash();
            }

            return hash;
        }
    }

    /// <summary>
    /// The static constructor closes this type once per SealedHeirs entry.
    /// </summary>
    [MessagePackObject]
    public class ScanError<T> : ScanError, IEquatable<ScanError> where T : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public ScanError(
            Guid id,
            byte[] hash,
            Guid scanResultId,
            string errorType,
            [CanBeNull] T error,
            [CanBeNull] string message,
            Stage scanStage,
            WorkType workType,
            string primaryFile,
            bool isCritical,
            ErrorLevel level
        ) : base(
            id,
            hash,
            scanResultId,
            errorType,
            error,
            message,
            scanStage,
            workType,
            primaryFile,
            isCritical,
            level
        )
        {
        }

        /// <summary>
        /// The cast cannot fail, because the only constructor accepts the error as a T.
        /// </summary>
        [Key(4)]
        public new T Error => (T)base.Error;
        
        public override int GetHashCode()
        {
            // Hashes the same members that Equals compares, and Id, Hash and PrimaryFile stay out.
            // Level is narrowed to a byte here, while the SHA-1 path uses a short.
            return (int)new HashCode(ErrorType, StringComparer.Ordinal)
                  .Add(Error)
                  .Add(ScanResultId.GetHashCode())
                  .Add(Message, StringComparer.Ordinal)
                  .Add((int)ScanStage)
                  .Add((int)WorkType)
                  .Add(IsCritical)
                  .Add((byte)Level);
        }

        /// <summary>
        /// Explicit implementation, so only callers using IEquatable&lt;ScanError&gt; reach it.
        /// Object.Equals is not overridden. Two null errors are equal.
        /// </summary>
        bool IEquatable<ScanError>.Equals(ScanError other)
        {
            // The type test rejects null and any ScanError with a different T, even when every
            // other field matches. Value fields are compared before the strings and the error.
            return other is ScanError<T> rhs
                && ScanResultId == rhs.ScanResultId
                && ScanStage == rhs.ScanStage
                && WorkType == rhs.WorkType
                && IsCritical == rhs.IsCritical
                && Level == rhs.Level
                && string.Equals(ErrorType, rhs.ErrorType, StringComparison.Ordinal)
                && string.Equals(Message, rhs.Message, StringComparison.Ordinal)
                && (Error == null ? rhs.Error == null : Error.Equals(rhs.Error));
        }
    }
}
