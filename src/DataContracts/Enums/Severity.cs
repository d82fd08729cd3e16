namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Индекс опасности уязвимости.
    /// </summary>
    public enum Severity : byte
    {
        /// <summary>
        /// Неизвестно.
        /// </summary>
        Unknown,

        /// <summary>
        /// Низкаая.
        /// </summary>
        Low,

        /// <summary>
        /// Средняя.
        /// </summary>
        Medium,

        /// <summary>
        /// Высокая.
        /// </summary>
        High
    }
}
