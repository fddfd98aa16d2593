/*
 * Negative window data indexes for GetWindowLong and SetWindowLong, matching the GWL_ constants.
 */
namespace Pro.Common.Win32; 

public enum GWL {
    WNDPROC    = -4,
    HINSTANCE  = -6,
    HWNDPARENT = -8,
    ID         = -12,
    STYLE      = -16,
    EXSTYLE    = -20,
}
