using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// Sort direction for SqlSort.
    /// </summary>
    public enum Order
    {
        Asc, Desc
    }
}
