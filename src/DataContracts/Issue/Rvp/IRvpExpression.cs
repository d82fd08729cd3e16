using MessagePack;

namespace Messages.DataContracts.Issue.Rvp
{
    /// <summary>
    /// A node of an RVP condition expression. Union keys 0–9 are wire tags: keep them stable.
    /// </summary>
    [Union(0, typeof(BinaryOperation))]
    [Union(1, typeof(UnaryOperation))]
    [Union(2, typeof(TernaryOperation))]
    [Union(3, typeof(NullaryOperation))]
    [Union(4, typeof(IntLiteral))]
    [Union(5, typeof(FloatingPointLiteral))]
    [Union(6, typeof(StringLiteral))]
    [Union(7, typeof(BoolLiteral))]
    [Union(8, typeof(NullLiteral))]
    [Union(9, typeof(Unknown))]
    public interface IRvpExpression
    {
    }
}
