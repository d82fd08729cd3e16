namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Explicit byte values. YaraMatch=6 matches the yara rules used by fingerprint settings, and
    /// Fingerprint=4 lines up with DescriptionType.Fingerprint=4.
    /// </summary>
    public enum IssueType : byte
    {
        /// <summary>
        /// Не известна.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Уязвимость.
        /// </summary>
        Vulnerability = 1,

        /// <summary>
        /// Слабость.
        /// </summary>
        Weakness = 2,

        /// <summary>
        /// Неудачная конфигурация.
        /// </summary>
        Configuration = 3,

        /// <summary>
        /// Непроверенный компонент
        /// </summary>
        Fingerprint = 4,

        /// <summary>
        /// Черный ящик.
        /// </summary>
        BlackBox = 5,

        /// <summary>
        /// Совпадение с сигнатурой yara.
        /// </summary>
        YaraMatch = 6
    }
}
