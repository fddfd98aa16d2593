using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// Collation names used when sorting; None adds no collation.
    /// </summary>
    public enum Collate
    {
        None, NoCase, RTrim, Binary, Number, PinYin, Length
    }
}
