/*
 * Report parameter error kinds numbered in order. FileNotFound is 0, so it is the default.
 */
namespace Messages.DataContracts.Enums
{
    public enum ReportParameterErrorType
    {
        FileNotFound,
        PasswordIsEmpty,
        PrivateKeyNotExists,
        CertificateNotLoaded
    }
}
