/*
 * Byte-backed approval states numbered 0 to 4 in declaration order. None = 0 is the default.
 */
namespace Messages.DataContracts.Enums
{
    public enum IssueApprovalState : byte
    {
        None,
        Approval,
        Discard,
        NotExist,
        AutoApproval
    }
}
