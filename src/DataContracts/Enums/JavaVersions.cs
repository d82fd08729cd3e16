/*
 * Java version choices. v1_8 is 0 and therefore the default; v1_11 is 1.
 */
namespace Messages.DataContracts.Enums
{
    public enum JavaVersions
    {
        v1_8,
        v1_11
    }
}
