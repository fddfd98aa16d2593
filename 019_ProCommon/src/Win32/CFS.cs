/*
 * Style flags for IME composition and candidate window positioning, matching the CFS_ constants.
 */
namespace Pro.Common.Win32; 

public enum CFS : uint {
    DEFAULT       = 0x0000,
    RECT          = 0x0001,
    POINT         = 0x0002,
    FORCEPOSITION = 0x0020,
    CANDIDATEPOS  = 0x0040,
    EXCLUDE       = 0x0080,
}
