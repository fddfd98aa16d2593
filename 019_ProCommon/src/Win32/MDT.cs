/*
 * DPI kinds for GetDpiForMonitor, where DEFAULT is an alias of EFFECTIVE_DPI.
 */
namespace Pro.Common.Win32; 

public enum MDT {
    EFFECTIVE_DPI = 0,
    ANGULAR_DPI = 1,
    RAW_DPI = 2,
    DEFAULT = EFFECTIVE_DPI
}
