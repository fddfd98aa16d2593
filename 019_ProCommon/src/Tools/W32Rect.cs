/*
 * Value struct holding integer left, top, right and bottom edge coordinates.
 */
namespace Pro.Common.Tools
{
    public struct W32Rect
    {
        public int Left;
        public int Top;
        public int Right;
        public int Bottom;
    }
}
