/*
 * Carries rules for one scan application type as a single string: the app type at key 0 and the
 * rules at key 1.
 */
using MessagePack;
using Messages.DataContracts.Enums;

namespace Messages.Infrascture
{
    [MessagePackObject]
    public sealed class UpdateSastRulesInfo
    {
        [SerializationConstructor]
        public UpdateSastRulesInfo(ScanAppType type, string rules)
        {
            Type = type;
            Rules = rules;
        }

        [Key(0)]
        public ScanAppType Type { get; }

        [Key(1)]
        public string Rules { get; }
    }
}
