using System.Runtime.InteropServices;

namespace Pro.Common.Win32;

/// <summary>
/// The Win32 RECT: the left, top, right and bottom edges of a rectangle in pixels.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct RECT
{
	public int Left;
	public int Top;
	public int Right;
	public int Bottom;
}
