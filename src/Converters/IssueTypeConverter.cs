namespace Messages.Converters
{
    using System;

    using Messages.DataContracts;
    using Messages.DataContracts.Enums;
    using Newtonsoft.Json.Linq;
    using Utilities.Common.Json;

    /// <summary>
    /// Convert issue JSON to the issue's own class.
    /// </summary>
    public sealed class IssueTypeConverter : ConditionalResolveConverter<IssueBase>
    {
        /// <summary>
        /// Resolve concreate type from json object.
        /// </summary>
        /// <param name="itemToken">The JSON token of the issue.</param>
        /// <returns>The issue of the concrete type.</returns>
        public override IssueBase GetConcreateItem(JToken itemToken)
        {
            // The "Class" field selects a concrete type from IssueBase.SealedHeirs.
            var key = itemToken["Class"].ToObject<IssueType>();
            if (IssueBase.SealedHeirs.TryGetValue(key, out Type type))
            {
                return (IssueBase)itemToken.ToObject(type);
            }

            throw new ArgumentException("Not supported issue type argument.", nameof(type));
        }
    }
}
