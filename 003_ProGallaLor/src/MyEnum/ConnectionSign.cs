using Pro.Common.Attributes;

namespace Pro.BidSqlite
{
    /// <summary>
    /// How where clauses are joined together.
    /// </summary>
    public enum ConnectionSign
    {
        OR, And,

        // Other names the callers give the same joins; the ones that name no join mean And.
        Or = OR, AND = And, and = And, Add = And, AndAlso = And, 与 = And,
        None = And, NONE = And, NULL = And, Begin = And
    }
}
