using System.Runtime.InteropServices;

namespace Pro.Common.Win32;

public struct APPBARDATA
{
	/// <summary>
	/// Copy this value before a native call, because CbSize must already hold the marshalled size.
	/// </summary>
	public static readonly APPBARDATA Empty = new()
	{
		CbSize = (uint)Marshal.SizeOf<APPBARDATA>(),
	};

	/// <summary>
	/// Field order mirrors the native layout and must not change.
	/// </summary>
	private uint   _cbSize; // DWORD
	private nint   _handle; // HWND
	private uint   _callbackMessage; // UINT
	private ABE    _edge; // UINT : ABE_* values (edge for which data is being requested)
	private RECT   _rc; // RECT
	private nint   _lParam; // LPARAM

	public uint CbSize { get => _cbSize; private set => _cbSize = value; }
	public nint Handle => _handle;
	public uint CallbackMessage => _callbackMessage;
	public ABE Edge => _edge;
	public RECT RC => _rc;
	public nint LParam => _lParam;
}
