namespace Messages.Infrascture.Enums
{
    /// <summary>
    /// Infrastructure message kinds.
    /// </summary>
    public enum MessageType
    {
        SaveGlobalSettings,

        GlobalSettings
    }
}
