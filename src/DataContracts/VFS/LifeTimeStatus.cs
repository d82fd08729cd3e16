namespace Messages.DataContracts.VFS
{
    /// <summary>
    /// Life-time state of a node; a new node is present.
    /// </summary>
    public enum LifeTimeStatus
    {
        Present,

        Removed
    }
}
