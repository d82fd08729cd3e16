namespace Messages.Infrascture
{
    /// <summary>
    /// Storage mode of the database.
    /// </summary>
    public enum StorageMode
    {
    }
}
