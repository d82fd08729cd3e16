namespace Messages.DataContracts.VFS
{
    /// <summary>
    /// How nodes were added to the virtual file system.
    /// </summary>
    public enum NodeAddType
    {
        FolderEntryData,

        DecompiledData,

        UnpackedData,

        VirtualFolder
    }
}
