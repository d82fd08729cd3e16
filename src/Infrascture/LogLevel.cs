namespace Messages.Infrascture
{
    /// <summary>
    /// Log level of a service.
    /// </summary>
    public enum LogLevel
    {
    }
}
