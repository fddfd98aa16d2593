/*
 * A named, prioritised unit of work run asynchronously by a Worker.
 */
namespace Pro.Common.Background;

public interface IJob
{
    JobPriority Priority { get; }

    string Name { get; }

    ValueTask ExecuteJobAsync(Worker worker);
}
