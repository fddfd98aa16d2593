/*
 * Flags that select which IME composition string data ImmGetCompositionString returns.
 */
namespace Pro.Common.Win32; 

public enum GCS {
    RESULTSTR   = 0x0800,
    COMPSTR     = 0x0008,
    COMPATTR    = 0x0010,
    CURSORPOS   = 0x0080,
    COMPCLAUSE  = 0x0020,
}
