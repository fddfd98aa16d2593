/*
 * Two process states with explicit values: NotRunning is zero, Running is one.
 */
namespace Pro.Common.ProcessSupervision;

public enum ProcessState
{
    NotRunning = 0,
    Running = 1
}
