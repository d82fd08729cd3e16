/*
 * Provides a Newtonsoft.Json contract resolver, shared through the static Instance, whose
 * CreateProperty override returns the base-built property unchanged.
 */
using System;
using System.Reflection;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Messages.DataContracts.VFS;


public class SerializeNodeWithoutMetadataContractResolver: DefaultContractResolver
{
    public static readonly SerializeNodeWithoutMetadataContractResolver Instance = new();

    protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
    {
        var property = base.CreateProperty(member, memberSerialization);

        return property;
    }


    private static Predicate<object> ShouldSerializeFalse = instance => false;
}
