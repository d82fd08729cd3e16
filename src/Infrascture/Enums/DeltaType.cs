namespace Messages.Infrascture.Enums
{
    /// <summary>
    /// Kind of object a delta patches.
    /// </summary>
    public enum DeltaType
    {
    }
}
