/*
 * Mutable MessagePack contracts for a security policy: an ID, a count and an array of scopes. Each
 * scope holds rules that pair a field name with a value and a flag marking the value as a regular
 * expression.
 */
using MessagePack;

namespace Messages.DataContracts.Common
{
    [MessagePackObject]
    public class SecurityPolicy
    {
        [Key(0)]
        public string ID { get; set; }

        [Key(1)]
        public int CountToActualize { get; set; }

        [Key(2)]
        public PolicyScope[] Scopes { get; set; }
    }

    [MessagePackObject]
    public class PolicyScope
    {
        [Key(0)]
        public PolicyRule[] Rules { get; set; }
    }

    [MessagePackObject]
    public class PolicyRule
    {
        [Key(0)]
        public string Field { get; set; }
        
        [Key(1)]
        public string Value { get; set; }

        [Key(2)]
        public bool IsRegex { get; set; }
    }
}
