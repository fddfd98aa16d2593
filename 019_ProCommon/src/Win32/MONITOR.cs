/*
 * Fallback flags for monitor lookups; DEFAULTTONULL yields no monitor when none matches.
 */
namespace Pro.Common.Win32; 

public enum MONITOR : uint {
    DEFAULTTONULL = 0,
    DEFAULTTOPRIMARY = 0x00000001,
    DEFAULTTONEAREST = 0x00000002
}
