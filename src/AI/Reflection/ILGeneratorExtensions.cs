using System.Reflection.Emit;

namespace AI.Reflection
{
    /// <summary>
    /// Extension methods on ILGenerator.
    /// </summary>
    public static class ILGeneratorExtensions
    {
        /// <summary>
        /// Wraps the generator for chained emission.
        /// </summary>
        public static FluentILGenerator Fluent(this ILGenerator generator) => new FluentILGenerator(generator);
    }
}
