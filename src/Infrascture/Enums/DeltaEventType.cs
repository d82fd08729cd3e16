namespace Messages.Infrascture.Enums
{
    /// <summary>
    /// Event that produced a delta.
    /// </summary>
    public enum DeltaEventType
    {
        Scan
    }
}
