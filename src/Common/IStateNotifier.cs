using System;
using System.Threading.Tasks;

namespace Messages.Common
{
    /// <summary>
    /// Асинхронное обновление статуса сканирования
    /// </summary>
    public interface IStateNotifier<T> : IDisposable
    {
        /// <summary>
        /// Задача ожидающая завершения отправки сообщений
        /// </summary>
        Task CompletionTask { get; }
        
        /// <summary>
        /// true если запрошена отмена
        /// </summary>
        bool IsCancellationRequested { get; }
        
        /// <summary>
        /// Нет неотправленных сообщений
        /// </summary>
        bool IsEmpty { get; }
        
        /// <summary>
        /// Добавление отчета о прогрессе в очередь отправки
        /// </summary>
        void Enqueue(T progress);
        
        /// <summary>
        /// Добавление статуса сканирования в очередь отправки
        /// </summary>
        Task EnqueueAsync(T progress);
    }
}
