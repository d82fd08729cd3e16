namespace Messages.TrackerContracts
{
    /// <summary>
    /// How an issue-tracker connection authenticates.
    /// </summary>
    public enum AuthType : byte
    {
        Basic,

        OAuth1A
    }
}
