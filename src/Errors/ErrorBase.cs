using System;
using System.Linq;
using System.Collections.Generic;
using Utilities.Common;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.Errors
{
    /// <summary>
    ///     Base class for all error messages used to communicate with clients.
    /// </summary>
    [MessagePackObject]
    public abstract class ErrorBase
    {
        #region Static

        /// <summary>
        /// Maps each concrete error's short type name to its type, so a name taken from a message
        /// can be turned back into a type.
        /// </summary>
        public static IReadOnlyDictionary<string, Type> SealedHeirs { get; }

        static ErrorBase()
        {
            Type thisType = typeof(ErrorBase);
            // Only this assembly is scanned, so subclasses defined elsewhere are left out.
            // ToDictionary throws if two concrete subclasses share a short name in different
            // namespaces, and the type initializer then fails.
            SealedHeirs = thisType.Assembly
                .GetTypes()
                .Where(x => x.IsClass && !x.IsAbstract && x.IsSubclassOf(thisType))
                .ToDictionary(x => x.Name, x => x);
        }

        #endregion


        #region Properties

        /// <summary>
        ///     Defines if the message should use the built-in localization.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public virtual bool UseLocalization => false;

        /// <summary>
        ///     Checks if the error contains any contents for the detail section.
        /// </summary>
        [JsonIgnore]
        [IgnoreMember]
        public virtual bool HasContent => false;

        #endregion

        #region Methods

        /// <summary>
        ///     Replaces all the mask placeholders with message content. This method is to be overriden in all classes that use masks.
        /// </summary>
        /// <param name="message"> The message with the masks to be replaced. </param>
        /// <param name="originalErrorMessage"> The error message that initially triggered this error. </param>
        /// <returns>The error message with all placeholders replaced by the current contents on this object.</returns>
        protected virtual string FormatErrorMessageInternal(string message, string originalErrorMessage)
        {
            // The base has no placeholders, so the text comes back unchanged.
            return message;
        }

        /// <summary>
        ///     Formats an error message.
        /// </summary>
        /// <param name="message"> The message with the masks to be replaced. </param>
        /// <param name="originalErrorMessage"> The error message that initially triggered this error. </param>
        public string FormatErrorMessage(string message, string originalErrorMessage) => 
            message == null ? null : FormatErrorMessageInternal(message, originalErrorMessage);

        /// <summary>
        ///     Inserts line breaks in the <paramref name="content"/> where the <paramref name="separator"/> is found.
        /// </summary>
        protected string SeparateLines(string content, char separator) =>
            string.Join(Environment.NewLine, (content ?? string.Empty).Split(new[] { separator }, StringSplitOptions.RemoveEmptyEntries));

        /// <summary>
        ///     Fills in the specified <paramref name="computer"/> with this value's computed hash code.
        ///     Value should uniquely identify a given piece of message content.
        /// </summary>
        /// <remarks>
        ///     The default implementation resorts to using just the full name of the error's type
        ///     which yields a constant value for all instances of the given type. Most error types should override this to include message content.
        /// </remarks>
        public virtual HashCodeComputer ComputeHash(HashCodeComputer computer) => computer.Add(GetType().FullName);

        /// <summary>
        /// Uses the type name only, so all instances of one type share this value; subclasses add
        /// their own fields on top of it.
        /// </summary>
        public override int GetHashCode() => new HashCode(GetType().FullName, StringComparer.Ordinal);

        #endregion

    }
}
