/*
 * Value struct holding an integer X and Y coordinate pair.
 */
namespace Pro.Common.Tools
{
    public struct W32Point
    {
        public int X;
        public int Y;
    }
}
