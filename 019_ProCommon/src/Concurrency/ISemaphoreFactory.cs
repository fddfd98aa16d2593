/*
 * Creates semaphores with a given initial count.
 */
namespace Pro.Common.Concurrency;

public interface ISemaphoreFactory
{
    ISemaphore Create(int initialCount);
}
