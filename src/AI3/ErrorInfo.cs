/*
 * Wraps an ErrorBase with an error-type name, message, criticality flag, physical path and level
 * for MessagePack and JSON transport. The static constructor maps each registered ErrorBase
 * subclass name to a closed ErrorInfo<T>. Create looks that name up and builds the typed wrapper
 * through an IL-emitted constructor delegate, cached per type name, so a caller holding only a
 * Type and an object still gets an ErrorInfo<T>. Deserializers use the constructors that take the
 * type name, while the shorter constructors check that the error's type is registered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;

using AI.Reflection;

using MessagePack;

using Messages.DataContracts;
using Messages.Errors;
using Utilities.Common;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Messages.AI3
{
    [MessagePackObject]
    public abstract class ErrorInfo : IErrorInfo<ErrorBase>, IEquatable<IErrorInfo<ErrorBase>>
    {
        /// <summary>
        /// Serializes additions to the builder cache so a type name is never added twice; lookups
        /// do not take it.
        /// </summary>
        private static readonly object _locker;
        /// <summary>
        /// Holds one compiled builder per error type name, compared case-insensitively. A builder
        /// takes (type name, error as object, message, isCritical, path, level) and returns the
        /// typed wrapper.
        /// </summary>
        private static readonly IDictionary<string, Func<string, object, string, bool, string, ErrorLevel, ErrorInfo>> _errorInfoCtors;

        static ErrorInfo()
        {
            _locker = new object();
            var thisType = typeof(ErrorInfo<>);
            // Maps each registered subclass name to its closed wrapper type, so a subclass Foo
            // registered under "Foo" becomes "Foo" -> ErrorInfo<Foo>. MakeGenericType rejects a
            // subclass that does not meet T's constraints, and that makes type initialization
            // fail.
            SealedHeirs = Messages.Errors.ErrorBase.SealedHeirs.ToDictionary(x => x.Key, x => thisType.MakeGenericType(x.Value));
            _errorInfoCtors = new ConcurrentDictionary<string, Func<string, object, string, bool, string, ErrorLevel, ErrorInfo>>(StringComparer.OrdinalIgnoreCase);
        }

        public static IReadOnlyDictionary<string, Type> SealedHeirs { get; }

        public static ErrorInfo Create(Type errorType, object error, string message, bool isCritical, string physicalPath = null, ErrorLevel level = ErrorLevel.Error)
        {
            // The lookup uses the type's simple name and the default case-sensitive comparer that
            // ToDictionary gave SealedHeirs; an unregistered type reaches the ArgumentException
            // below.
            if (SealedHeirs.TryGetValue(errorType.Name, out var errorInfoType))
            {

                // This read is outside the lock; the concurrent dictionary keeps it safe while Add
                // below runs under it.
                if (!_errorInfoCtors.TryGetValue(errorType.Name, out var ctor))
                {
                    // Picks the public six-parameter constructor of ErrorInfo<T>, the one that
                    // takes the type name explicitly and skips the registration check.
                    var realErrorInfoCtorInfo = errorInfoType.GetConstructor(new[] { typeof(string), errorType, typeof(string), typeof(bool), typeof(string), typeof(ErrorLevel) });

                    // The dynamic method accepts the error as object so that one delegate shape
                    // fits every T; restrictedSkipVisibility lets its IL skip JIT visibility
                    // checks.
                    var createErrorInfoMethod = new DynamicMethod("ErrorInfo<" + errorType.Name + ">_Ctor", errorInfoType, new[] { typeof(string), typeof(object), typeof(string), typeof(bool), typeof(string), typeof(ErrorLevel) }, restrictedSkipVisibility: true);
                    // The emitted body pushes the six arguments in order, casting the second to
                    // the concrete error type, then constructs the wrapper and returns it. An
                    // error of another type fails that cast when the delegate runs.
                    createErrorInfoMethod.GetILGenerator()
                        .Fluent()
                        .Ldarg_0()
                        .Ldarg_1()
                        .Castclass(errorType)
                        .Ldarg_2()
                        .Ldarg_3()
                        .Ldarg_S(4)
                        .Ldarg_S(5)
                        .Newobj(realErrorInfoCtorInfo)
                        .Ret();

                    // Typed as returning the abstract ErrorInfo so that builders for every T fit
                    // the same cache.
                    ctor = (Func<string, object, string, bool, string, ErrorLevel, ErrorInfo>)createErrorInfoMethod.CreateDelegate(typeof(Func<string, object, string, bool, string, ErrorLevel, ErrorInfo>));
                    // Two threads can both miss and compile a builder. Under the lock only the
                    // first one is stored, and the ContainsKey check is needed because Add through
                    // IDictionary throws on a repeated key. The losing thread still uses its own
                    // builder for this call.
                    lock (_locker)
                    {
                        if (!_errorInfoCtors.ContainsKey(errorType.Name))
                        {
                            _errorInfoCtors.Add(errorType.Name, ctor);
                        }
                    }
                }
                // The type's simple name becomes ErrorType, matching the key used for both
                // lookups.
                return ctor(errorType.Name, error, message, isCritical, physicalPath, level);
            }
            else
            {
                throw new ArgumentException("Not supported error argument.", nameof(error));
            }
        }

        /// <summary>
        /// Used by both deserializers: stores the values as given and does not check that the error
        /// type is registered.
        /// </summary>
        [JsonConstructor]
        [SerializationConstructor]
        public ErrorInfo(string errorType, ErrorBase error, string message, bool isCritical, string physicalPath = null, ErrorLevel level = ErrorLevel.Error)
        {
            ErrorType = errorType;
            Error = error;
            Message = message;
            IsCritical = isCritical;
            PhysicalPath = physicalPath;
            Level = level;
        }

        /// <summary>
        /// Derives ErrorType from the error's runtime type name and requires it to be registered in
        /// ErrorBase.SealedHeirs. A null error throws ArgumentException rather than
        /// ArgumentNullException.
        /// </summary>
        public ErrorInfo(ErrorBase error, string message, bool isCritical, string physicalPath = null, ErrorLevel level = ErrorLevel.Error)
        {
            if (error == null)
            {
                throw new ArgumentException("Not supported error argument (can't be null).", nameof(error));
            }

            var errorType = error.GetType().Name;
            if (!Messages.Errors.ErrorBase.SealedHeirs.ContainsKey(errorType))
            {
                throw new ArgumentException("Not supported error argument (not registred).", nameof(error));
            }

            ErrorType = errorType;
            Error = error;
            Message = message;
            IsCritical = isCritical;
            PhysicalPath = physicalPath;
            Level = level;
        }

        [Key(0)]
        public string ErrorType { get; }

        /// <summary>
        /// Hidden from both serializers at this level; ErrorInfo&lt;T&gt;.Error under key 1 carries
        /// the payload as its concrete type.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public ErrorBase Error { get; }

        [JsonProperty("ErrorMessage")]
        [Key(2)]
        public string Message { get; }

        [Key(3)]
        public bool IsCritical { get; }

        [Key(4)]
        public string PhysicalPath { get; }

        [Key(5)]
        [JsonConverter(typeof(StringEnumConverter))]
        public ErrorLevel Level { get; }

        /// <summary>
        /// Needs a non-null Error. Combines the error's hash with ordinal hashes of message and
        /// path, the flag, and the level as a byte; ErrorType is not included.
        /// </summary>
        public override int GetHashCode()
        {
            var result = new HashCode(Error.GetHashCode());
            result = result.Add(Message, StringComparer.Ordinal);
            result = result.Add(PhysicalPath, StringComparer.Ordinal);
            result = result.Add(IsCritical);
            result = result.Add((byte)Level);

            return result;
        }

        /// <summary>
        /// As an explicit implementation it is reached only through an
        /// IEquatable&lt;IErrorInfo&lt;ErrorBase&gt;&gt; reference. Strings compare ordinally, and
        /// the error is compared through its IEquatable&lt;ErrorBase&gt; implementation, which
        /// ErrorInfo&lt;T&gt; guarantees through its constraint.
        /// </summary>
        bool IEquatable<IErrorInfo<ErrorBase>>.Equals(IErrorInfo<ErrorBase> other)
        {
            return other != null
                && IsCritical == other.IsCritical
                && Level == other.Level
                && string.Equals(ErrorType, other.ErrorType, StringComparison.Ordinal)
                && string.Equals(Message, other.Message, StringComparison.Ordinal)
                && string.Equals(PhysicalPath, other.PhysicalPath, StringComparison.Ordinal)
                && ((IEquatable<ErrorBase>)Error).Equals(other.Error);
        }
    }

    /// <summary>
    /// Closed once per registered error subclass by the static constructor above; T's constraint
    /// lets Error be compared through IEquatable&lt;ErrorBase&gt;.
    /// </summary>
    [MessagePackObject]
    public sealed class ErrorInfo<T> : ErrorInfo, IErrorInfo<T>, IEquatable<ErrorInfo> where T : ErrorBase, IEquatable<ErrorBase>
    {
        [JsonConstructor]
        [SerializationConstructor]
        public ErrorInfo(string errorType, T error, string message, bool isCritical, string physicalPath = null, ErrorLevel level = ErrorLevel.Error)
        : base(errorType, error, message, isCritical, physicalPath, level)
        {
        }

        public ErrorInfo(T error, string message, bool isCritical, string physicalPath = null, ErrorLevel level = ErrorLevel.Error)
        : base(error, message, isCritical, physicalPath, level)
        {
        }

        /// <summary>
        /// Casts the stored base error back to T; both constructors here only accept a T, so the
        /// cast holds for values built through them.
        /// </summary>
        [Key(1)]
        public new T Error => (T)base.Error;

        /// <summary>
        /// Replaces the base hash: starts from the ordinal hash of ErrorType, then adds error,
        /// message, flag and level. PhysicalPath is not included.
        /// </summary>
        public override int GetHashCode()
        {
            var result = new HashCode(ErrorType, StringComparer.Ordinal);
            result = result.Add(Error);
            result = result.Add(Message, StringComparer.Ordinal);
            result = result.Add(IsCritical);
            result = result.Add((byte)Level);

            return result;
        }

        /// <summary>
        /// Equal only to an ErrorInfo&lt;T&gt; with the same T, since null or another closed type
        /// fails the pattern. PhysicalPath is not compared.
        /// </summary>
        bool IEquatable<ErrorInfo>.Equals(ErrorInfo other)
        {
            return other is ErrorInfo<T> otherInfoT
                && IsCritical == otherInfoT.IsCritical
                && Level == otherInfoT.Level
                && string.Equals(ErrorType, otherInfoT.ErrorType, StringComparison.Ordinal)
                && string.Equals(Message, otherInfoT.Message, StringComparison.Ordinal)
                && Error.Equals(otherInfoT.Error);
        }
    }
}
