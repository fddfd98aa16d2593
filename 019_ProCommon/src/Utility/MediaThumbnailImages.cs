using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using Pro.Common.Logging;

namespace Pro.Common.Utility;

using Log = Pro.Common.Logging.Log;

public static class MediaThumbnailImages
{
	private const int RecentDecodeCount = 64;
	private static readonly Lock _decodedGate = new();
	private static readonly Dictionary<Guid, WeakReference<BitmapSource>> _decoded = [];
	private static readonly HashSet<Guid> _unavailable = [];
	private static readonly Queue<BitmapSource> _recent = [];
	private static readonly Dictionary<Guid, BitmapSource> _standIns = [];
	private static readonly ConcurrentDictionary<Guid, Task<BitmapSource>> _inFlight = [];
	private static IMediaThumbnailSource _source;
	private static int _generation;

	public static void UseSource(IMediaThumbnailSource source) => _source = source;

	// A returning source must not inherit in-flight or unavailable markers from its predecessor.
	public static void Clear()
	{
		lock (_decodedGate)
		{
			_generation++;
			_inFlight.Clear();
			_decoded.Clear();
			_recent.Clear();
			_standIns.Clear();
			_unavailable.Clear();
		}
	}

	public static BitmapSource Get(Guid? mediaReferenceId)
	{
		// Synchronous API — never block the calling thread on async I/O; kick
		// off a background load instead.
		if (mediaReferenceId is not { } id) return null;
		if (TryGetDecoded(id) is { } decoded) return decoded;
		lock (_decodedGate)
			if (_unavailable.Contains(id)) return null;
		// The result is ignored here; once the load finishes, a later Get finds the image in the
		// cache.
		GetAsync(id);
		return null;
	}

	public static bool HoldsDecoded(Guid? mediaReferenceId) =>
		mediaReferenceId is { } id && TryGetDecoded(id) is not null;

	public static Task<BitmapSource> GetAsync(Guid mediaReferenceId)
	{
		if (TryGetDecoded(mediaReferenceId) is { } decoded) return Task.FromResult(decoded);
		return Fetch(mediaReferenceId);
	}

	public static void Reload(Guid mediaReferenceId) => _ = ReloadAsync(mediaReferenceId);

	private static async Task ReloadAsync(Guid mediaReferenceId)
	{
		// Waits out any fetch already running, so the unavailable and cached checks below see its
		// outcome rather than joining it.
		if (_inFlight.TryGetValue(mediaReferenceId, out var inFlightTask))
			await inFlightTask.ConfigureAwait(continueOnCapturedContext: false);
		bool wasUnavailable;
		lock (_decodedGate)
			wasUnavailable = _unavailable.Remove(mediaReferenceId);

		// Only ids that failed or are still cached are refetched; ids never loaded, or already
		// collected, wait for the next Get.
		if (wasUnavailable || TryGetDecoded(mediaReferenceId) is not null)
			Fetch(mediaReferenceId);
	}

	// Install an already-decoded thumbnail so the next Get is a cache hit and never starts a fetch.
	public static void Seed(Guid mediaReferenceId, BitmapSource image)
	{
		lock (_decodedGate) Store(mediaReferenceId, image);
	}

	public static void SeedStandIn(Guid mediaReferenceId, BitmapSource image)
	{
		lock (_decodedGate)
		{
			Store(mediaReferenceId, image);
			_standIns[mediaReferenceId] = image;
		}
	}

	public static void Release(Guid mediaReferenceId)
	{
		lock (_decodedGate)
			_standIns.Remove(mediaReferenceId);
	}

	private static Task<BitmapSource> Fetch(Guid mediaReferenceId)
	{
		lock (_decodedGate)
		{
			// Captured under the lock, so it matches the generation the task later compares
			// against.
			int generation = _generation;
			// Because this runs under the lock, the factory runs at most once per id, and
			// concurrent callers share one task.
			return _inFlight.GetOrAdd(mediaReferenceId,
				id => Task.Run(() => FetchAsync(id, generation)));
		}
	}

	private static BitmapSource TryGetDecoded(Guid id)
	{
		lock (_decodedGate)
			return _decoded.TryGetValue(id, out var weak) && weak.TryGetTarget(out var decoded) ? decoded : null;
	}

	private static async Task<BitmapSource> FetchAsync(Guid id, int generation)
	{
		var source = _source;
		if (source is null)
		{
			// Taking the lock waits until Fetch has registered this task, so the removal cannot run first.
			lock (_decodedGate)
				if (generation == _generation) _inFlight.TryRemove(id, out _);
			return null;
		}

		BitmapSource decoded;
		try { decoded = await source.GetThumbnailAsync(id).ConfigureAwait(false); }
		catch (Exception ex) { Log.Error("Failed to load the thumbnail for {0}: {1}", id, ex); decoded = null; }

		lock (_decodedGate)
		{
			// A stale fetch leaves the cache untouched; Clear has already dropped its in-flight
			// entry.
			if (generation != _generation) return null;
			if (decoded is null) _unavailable.Add(id);
			else Store(id, decoded);
			_inFlight.TryRemove(id, out _);
		}
		if (decoded is null) return null;

		// Runs outside the lock, and only after a successful decode.
		source.OnThumbnailDecoded(id);
		return decoded;
	}

	/// <summary>
	/// Callers must hold the lock.
	/// </summary>
	private static void Store(Guid id, BitmapSource image)
	{
		_decoded[id] = new WeakReference<BitmapSource>(image);
		_unavailable.Remove(id);
		_standIns.Remove(id);

		// When a 65th image is enqueued, the oldest one is dropped and stays only weakly held.
		_recent.Enqueue(image);
		while (_recent.Count > RecentDecodeCount) _recent.Dequeue();

		// Each store scans all entries and prunes those whose images have been collected.
		foreach (var dead in _decoded.Where(e => !e.Value.TryGetTarget(out _)).Select(e => e.Key).ToArray())
			_decoded.Remove(dead);
	}
}
