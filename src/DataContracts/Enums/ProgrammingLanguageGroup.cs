/*
 * Byte-backed language groups numbered in declaration order from None = 0 to Sql = 12. Inserting a
 * member renumbers every member after it.
 */
namespace Messages.DataContracts.Enums
{
    public enum ProgrammingLanguageGroup : byte
    {
        None,
        Java,
        CSharp,
        VB,
        Php,
        JavaScript,
        Python,
        ObjectiveC,
        Swift,
        CAndCPlusPlus,
        Go,
        Kotlin,
        Sql
    }
}
