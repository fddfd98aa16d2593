/*
 * Message codes for the Windows SHAppBarMessage appbar call, matching the ABM_ constants. An
 * appbar is registered with NEW before other messages are sent, and is unregistered with REMOVE.
 */
namespace Pro.Common.Win32; 

// @formatter:off

public enum ABM : uint {
    NEW                 = 0x00,
    REMOVE              = 0x01,
    QUERYPOS            = 0x02,
    SETPOS              = 0x03,
    GETSTATE            = 0x04,
    GETTASKBARPOS       = 0x05,
    ACTIVATE            = 0x06,
    GETAUTOHIDEBAR      = 0x07,
    SETAUTOHIDEBAR      = 0x08,
    WINDOWPOSCHANGED    = 0x09,
    SETSTATE            = 0x0a,
    GETAUTOHIDEBAREX    = 0x0b,
    SETAUTOHIDEBAREX    = 0x0c,
}

// @formatter:on
