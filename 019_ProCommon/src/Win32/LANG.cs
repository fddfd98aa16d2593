/*
 * Windows primary language ids for Japanese, Chinese and Korean.
 */
namespace Pro.Common.Win32; 

public enum LANG : int {
    JAPANESE = 0x11,
    CHINESE  = 0x04,
    KOREAN   = 0x12,
}
