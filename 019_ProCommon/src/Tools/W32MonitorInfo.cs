/*
 * Value struct grouping a size field, two W32Rect areas and unsigned flag bits.
 */
using System;

namespace Pro.Common.Tools
{
    public struct W32MonitorInfo
    {
        public int Size;
        public W32Rect Monitor;
        public W32Rect WorkArea;
        public uint Flags;
    }
}
