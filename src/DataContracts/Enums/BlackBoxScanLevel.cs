namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Уровень сканирования черного ящика.
    /// </summary>
    public enum BlackBoxScanLevel
    {
        /// <summary>
        /// Без сканирования.
        /// </summary>
        None,

        /// <summary>
        /// Быстрое сканирование.
        /// </summary>
        Fast,

        /// <summary>
        /// Обычное сканирование.
        /// </summary>
        Normal,
        /// <summary>
        /// Полное сканирование.
        /// </summary>
        Full,
    }
}
