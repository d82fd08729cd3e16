using MessagePack;
using Messages.DataContracts.Enums;
using Messages.Errors;
using System;

namespace Messages.DataContracts
{
    /// <summary>
    /// Scan error record. Covariant T lets derived errors be read as ErrorBase.
    /// </summary>
    public interface IScanError<out T> where T : ErrorBase
    {
        Guid Id { get; }
        /// <summary>
        /// Raw byte hash; compare by content, not by reference.
        /// </summary>
        byte[] Hash { get; }
        Guid ScanResultId { get; }

        /// <summary>
        /// Первичны файл, это "энтрипоинт" узел,
        /// по этой причине возникла эта ошибка.
        /// Относителен корня VFS.
        /// </summary>
        string PrimaryFile { get; }

        bool IsCritical { get; }

        /// <summary>
        /// Stage during which the error arose, with Unknown=0 when not set.
        /// </summary>
        Stage ScanStage { get; }

        WorkType WorkType { get; }

        string Message { get; }

        string ErrorType { get; }

        T Error { get; }

        ErrorLevel Level { get; }
    }
}
