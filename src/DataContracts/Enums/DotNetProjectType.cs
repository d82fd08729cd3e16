namespace Messages.DataContracts.Enums
{
    /// <summary>
    /// Тип проекта .NET.
    /// </summary>
    public enum DotNetProjectType
    {
        /// <summary>
        /// Неопределено.
        /// </summary>
        None = 0,

        /// <summary>
        /// Решение.
        /// </summary>
        Solution = 1,

        /// <summary>
        /// Сайт.
        /// </summary>
        WebSite = 2
    }
}
