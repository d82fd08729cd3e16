namespace Messages.DataContracts.VFS
{
    /// <summary>
    /// Kind of a node of the virtual file system.
    /// </summary>
    public enum NodeType
    {
        File,

        FileWithEntry,

        FileWithDecompiledData,

        DecompiledData,

        Folder,

        VirtualFolder
    }
}
