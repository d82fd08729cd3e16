namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Unknown=0 is the default. High=3 is the largest value.
    /// </summary>
    public enum InfoLevel : byte
    {
        /// <summary>
        /// Неизвестно
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Низкий
        /// </summary>
        Low = 1,

        /// <summary>
        /// Средний 
        /// </summary>
        Medium = 2,

        /// <summary>
        /// Высокий
        /// </summary>
        High = 3
    }
}
