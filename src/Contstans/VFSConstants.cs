namespace Messages.Contstans
{
    /// <summary>
    /// Placeholder prefixes that stand in for absolute paths in VFS paths. Producers and consumers
    /// must use the same tokens.
    /// </summary>
    public static class VFSConstants
    {
        /// <summary>
        /// Используется для замены абсолютных путей на VFS пути.
        /// Отсюда берется оригинальный файл
        /// </summary>
        public const string ScanTarget = "%scanTarget%";

        /// <summary>
        /// Так же используется для замены абсолютных путей на VFS пути,
        /// но откуда брать файл указано в метаданных VfsScanTargetTempDirMetadata.
        /// В целом значима только первая часть пути, т.к. вторая может быть произвольной.
        /// </summary> 
        public const string Temp = "%temp%";
    }
}
