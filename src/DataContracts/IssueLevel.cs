/*
 * Byte levels spaced by ten, from None = 0 to High = 40, in numeric order of severity.
 */
namespace Messages.DataContracts
{
    public enum IssueLevel : byte
    {
        None = 0x00,
        Potential = 0x0A,
        Low = 0x14,
        Medium = 0x1E,
        High = 0x28
    }
}
