/*
 * Numbered from Low at 0 up to Critical at 4, with LongRunning at 1.
 */
namespace Pro.Common.Background;

public enum JobPriority
{
    Critical = 4,
    High = 3,
    Normal = 2,
    LongRunning = 1,
    Low = 0
}
