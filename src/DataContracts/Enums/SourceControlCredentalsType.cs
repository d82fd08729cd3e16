/*
 * Byte-backed credential kinds numbered 0 to 4 in order. None = 0 is the default.
 */
namespace Messages.DataContracts.Enums
{
    public enum SourceControlCredentalsType : byte
    {
        None,
        Anonymous,
        Password,
        AuthenticationToken,
        SshKeys
    }
}
