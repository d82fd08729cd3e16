/*
 * Immutable MessagePack message pairing one first declaration with a read-only collection of
 * second declarations; the constructor keeps the collection reference it is given instead of
 * copying it.
 */
using System.Collections.Generic;

using MessagePack;

namespace Messages.AI3
{
    [MessagePackObject]
    public sealed class CollisionDuplicateFiles
    {
        [SerializationConstructor]
        public CollisionDuplicateFiles(string firstDeclaration, IReadOnlyCollection<string> secondDeclarations)
        {
            FirstDeclaration = firstDeclaration;
            SecondDeclarations = secondDeclarations;
        }

        [Key(0)]
        public string FirstDeclaration { get; }

        [Key(1)]
        public IReadOnlyCollection<string> SecondDeclarations { get; }
    }
}
