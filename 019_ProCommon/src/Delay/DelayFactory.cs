/*
 * Forwards to Task.Delay, so cancelling the token ends the wait with a cancelled task.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Pro.Common.Delay
{
    public class DelayFactory : IDelayFactory
    {
        public Task Delay(TimeSpan delay, CancellationToken cancellation)
        {
            return Task.Delay(delay, cancellation);
        }
    }
}
