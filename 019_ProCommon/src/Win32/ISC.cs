/*
 * Flag for the WM_IME_SETCONTEXT lParam, matching ISC_SHOWUICOMPOSITIONWINDOW.
 */
namespace Pro.Common.Win32; 

public enum ISC : uint {
    SHOWUICOMPOSITIONWINDOW = 0x80000000,
}
