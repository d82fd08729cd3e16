namespace Messages.Infrascture
{
    /// <summary>
    /// The settings a service is started with.
    /// </summary>
    public interface IStartServiceSettings
    {
    }
}
