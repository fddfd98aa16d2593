/*
 * Process-wide static flag that stays false until a caller sets it.
 */
namespace Pro.Common.Utility;

public static class UnitTestDetector
{
    public static bool IsInUnitTest { get; set; }
}
