/*
 * Screen edge values for Windows appbar positioning, matching the ABE_ constants.
 */
namespace Pro.Common.Win32; 

public enum ABE : uint {
    LEFT =   0x0000,
    TOP =    0x0001,
    RIGHT =  0x0002,
    BOTTOM = 0x0003,
}
