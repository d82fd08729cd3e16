using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System;

namespace Messages.JsonConverters
{
    /// <summary>
    /// Contract resolver that removes any converter from concrete subclasses of T, letting a
    /// converter registered on the abstract base call the serializer again for a subclass.
    /// </summary>
    public class BaseSpecifiedConcreteClassConverter<T> : DefaultContractResolver
    {
        protected override JsonConverter ResolveContractConverter(
            Type objectType)
        {
            if (!objectType.IsAbstract && typeof(T).IsAssignableFrom(objectType))
            {
                return null; // pretend the converter is not specified (thus avoiding a stack overflow)
            }
            return base.ResolveContractConverter(objectType);
        }
    }
}
