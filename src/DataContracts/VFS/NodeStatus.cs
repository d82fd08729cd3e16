namespace Messages.DataContracts.VFS
{
    /// <summary>
    /// Scan status of a node of the virtual file system.
    /// </summary>
    public enum NodeStatus
    {
        Unknown,

        Processing,

        Scanned
    }
}
