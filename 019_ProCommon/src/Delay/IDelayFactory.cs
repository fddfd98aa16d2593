/*
 * Produces a cancellable delay task for a given time span.
 */
namespace Pro.Common.Delay;

public interface IDelayFactory
{
	Task Delay(TimeSpan delay, CancellationToken cancellation);
}
