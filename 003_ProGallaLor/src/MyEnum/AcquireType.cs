using Pro.Common.Attributes;

namespace Pro.GallaLor.MyEnum
{
    /// <summary>
    /// Kind of access a caller asks for; None means none requested.
    /// </summary>
    public enum AcquireType
    {
        None, Read, Write
    }
}
