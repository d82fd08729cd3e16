namespace Messages.Errors
{
    /// <summary>
    /// An error about two paths that collide.
    /// </summary>
    public interface ICollisionError
    {
        /// <summary>
        /// Gets or sets the first of the colliding paths.
        /// </summary>
        string FirstPath { get; set; }

        /// <summary>
        /// Gets or sets the second of the colliding paths.
        /// </summary>
        string SecondPath { get; set; }
    }
}
