/*
 * Return codes for an unhandled exception filter; CONTINUE_EXECUTION is -1 stored as an unsigned
 * value.
 */
namespace Pro.Common.Win32; 

public enum EXCEPTION_MODE : uint {
    CONTINUE_SEARCH    = 0x0,
    EXECUTE_HANDLER    = 0x1,
    CONTINUE_EXECUTION = 0xFFFFFFFF,
}
