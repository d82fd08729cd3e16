/*
 * Defines an error type without fields for a second mode given after one is already set; equality
 * is by type alone and hashing comes from the base class.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using MessagePack;

namespace Messages.Errors
{
    /// <summary>
    /// Error occurred when one mode already specified.
    /// </summary>
    [SuppressMessage( "SonarLint.CodeSmell", "S4039:Interface methods should be callable by derived types", Justification = "Generated" )]
    [SuppressMessage( "Minor Bug", "S4035:Classes implementing \"IEquatable<T>\" should be sealed", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "ArrangeThisQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "ReSharper", "RedundantNameQualifier", Justification = "Generated" )]
    [SuppressMessage( "Naming", "CA1724:Type names should not match namespaces", Justification = "Generated" )]
    [MessagePackObject]
    public sealed class ModeOptionsCollision : ErrorBase, IEquatable<ErrorBase>
    {
        /// <summary>
        /// Every ModeOptionsCollision equals every other; null and other error types never do.
        /// </summary>
        bool IEquatable<ErrorBase>.Equals( ErrorBase other ) => other is ModeOptionsCollision;
    }
}
