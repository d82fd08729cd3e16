namespace Messages.Converters
{
    using System;

    using Messages.Errors;
    using Newtonsoft.Json.Linq;
    using Utilities.Common.Json;

    /// <summary>
    /// Convert message type to strong type.
    /// </summary>
    internal sealed class ErrorTypeConverter : ConditionalResolveConverter<ErrorBase>
    {
        /// <summary>
        /// Resolve concreate type from json object.
        /// </summary>
        /// <param name="itemToken">The JSON token of the error.</param>
        /// <returns>The error of the concrete type.</returns>
        public override ErrorBase? GetConcreateItem(JToken itemToken)
        {
            // The "ErrorType" field selects a concrete type from ErrorBase.SealedHeirs; the whole
            // token is then deserialized as that type.
            var key = itemToken["ErrorType"].ToObject<string>();
            if (ErrorBase.SealedHeirs.TryGetValue(key, out Type type))
            {
                return (ErrorBase)itemToken.ToObject(type);
            }

            // An unregistered type name throws rather than falling back to a default error.
            throw new ArgumentException("Not supported error type argument.", nameof(type));
        }
    }
}
