namespace Messages.Infrascture
{
    /// <summary>
    /// The configuration of the infrastructure.
    /// </summary>
    public interface IInfrasctureConfiguration
    {
    }
}
