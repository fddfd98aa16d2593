/*
 * Holds step counts and outcome flags describing how far a replay got.
 */
namespace Pro.Common.Components.Reversibility;

internal sealed class ReplayProgress
{
  public int CompletedSteps { get; set; }
  public int StepCount { get; set; }
  public bool RanEveryStep { get; set; }
  public bool Abandoned { get; set; }
}
