/*
 * Runs delegates on a small pool of dedicated background threads that all consume one shared
 * blocking queue. Each call returns a task that completes with the delegate's result or faults
 * with its exception.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;

namespace Pro.Common.Utility;

public static class ImagingThreads
{
	private static readonly BlockingCollection<Action> _work = Start();

	public static Task<T> RunAsync<T>(Func<T> work)
	{
		// Continuations run asynchronously, so code awaiting the task does not resume on a worker
		// thread.
		var completion = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
		_work.Add(() =>
		{
			try { completion.SetResult(work()); }
			catch (Exception ex) { completion.SetException(ex); }
		});
		return completion.Task;
	}

	private static BlockingCollection<Action> Start()
	{
		var work = new BlockingCollection<Action>();
		// Half the processor count, clamped to 1 to 4: 2 cores give 1 worker, 16 cores give 4.
		int workerCount = Math.Clamp(Environment.ProcessorCount / 2, 1, 4);
		for (int workerIndex = 0; workerIndex < workerCount; workerIndex++)
		{
			new Thread(() =>
			{
				foreach (var action in work.GetConsumingEnumerable()) action();
			}) { IsBackground = true, Name = $"{nameof(ImagingThreads)} {workerIndex}" }.Start();
		}
		return work;
	}
}
