/*
 * Report kinds numbered in declaration order: Custom 0, PlainReport 1, AutoCheck 2, then Nist
 * through Sans as 3 to 8.
 */
using MessagePack;

namespace Messages.DataContracts
{
    public enum ReportType
    {
        Custom,
        PlainReport,
        AutoCheck,

        Nist,
        Oud4,
        Owasp,
        Owaspm,
        Pcidss,
        Sans,
    }
}
