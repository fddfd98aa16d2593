using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// How where clauses are joined together.
    /// </summary>
    public enum ConnectionSign
    {
        OR, And
    }
}
