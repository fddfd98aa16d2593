// Stand-in for the maker's usage-analytics SDK (Jwsem.Tracking): the depth code an analytics event carries.
namespace Jwsem.Tracking
{
    public enum EDepth
    {
        None = 0,
        One = 1,
        Layer2 = 2,
        Second = 2,
        Depth2 = 2,
        Control = 3,
        Panel = 4,
        _1000 = 1000,
    }
}
