/*
 * Report output formats numbered in declaration order. Html = 0 is the default and Pdf = 4.
 */
using MessagePack;

namespace Messages.DataContracts
{
    public enum ReportFormatType
    {
        Html,
        Xml,
        Json,
        Custom,
        Pdf
    }
}
