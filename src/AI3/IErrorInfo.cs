/*
 * Read-only error description with a typed ErrorBase payload. Because T is declared out, an
 * IErrorInfo of a derived error can be used as IErrorInfo<ErrorBase>.
 */
using Messages.DataContracts;
using Messages.Errors;

namespace Messages.AI3
{
    public interface IErrorInfo<out T> where T : ErrorBase
    {
        string ErrorType { get; }

        T Error { get; }

        string Message { get; }

        bool IsCritical { get; }

        string PhysicalPath { get; }

        ErrorLevel Level { get; }
    }
}
