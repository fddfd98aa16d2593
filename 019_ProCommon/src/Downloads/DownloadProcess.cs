/*
 * Downloads a URL to a file, either the given path or a random name in the temp folder, and
 * publishes progress through a BehaviorSubject. DownloadAsync opens the response stream with
 * RestSharp, and an interceptor captures the response headers and content length. DoDownloadAsync
 * then copies the body in 4096-byte chunks, with a 30-second stall guard on each chunk. An
 * optional caller-supplied duplicate check can cancel the copy and delete the file. With speed
 * reporting enabled, the raw progress stream is throttled and combined with a sampled, smoothed
 * bytes-per-second estimate before subscribers see it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Net.Http;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using Pro.Common.Delay;
using Pro.Common.HTTP;
using Pro.Common.Logging;
using Pro.Common.Nullability;
using Pro.Common.SourceGenerator.Attributes;
using RestSharp;
using RestSharp.Interceptors;

namespace Pro.Common.Downloads;

[Disposable(nameof(_progressSubject))]
public partial class DownloadProcess : IDownloadProcess
{
    // Updates faster than 50 milliseconds is not very useful
    private const int MINIMUM_TIME_BETWEEN_DOWNLOAD_PROGRESS_NOTIFICATIONS = 50;

    // Updating speed less often than every 250 ms will not be very useful
    private const int TIME_BETWEEN_SPEED_UPDATES = 250;
    
    private readonly ILogger _logger;
    
    private readonly IFileSystem _fileSystem;

    private readonly IRestClientFactory _restClientFactory;

    private readonly IDelayFactory _delayFactory;

    /// <summary>
    /// Seeded with an Active, zero-progress value so that subscribers receive a value immediately;
    /// both DownloadAsync and DoDownloadAsync push into it.
    /// </summary>
    private readonly BehaviorSubject<DownloadProgress> _progressSubject = new(new DownloadProgress(DownloadStatus.Active, 0, 0, 0, 0));

    public IObservable<DownloadProgress> WhenDownloadProgressChanged { get; }

    public DownloadProcess(ILogger logger, IFileSystem fileSystem, IRestClientFactory restClientFactory, IDelayFactory delayFactory, bool enableSpeedReporting)
    {
        _logger = logger;
        _fileSystem = fileSystem;
        _restClientFactory = restClientFactory;
        _delayFactory = delayFactory;

        if (enableSpeedReporting)
        {
            // Timestamping once lets the speed branch and the throttled progress branch see
            // identical timestamps for each update.
            var timestamped = _progressSubject.Timestamp();

            // Takes the latest update every 250 ms and folds it through CalculateSpeed. The seed
            // is stamped at construction time, so the first speed figure measures from when this
            // object was created.
            var speedBytesPerSecond = timestamped.Sample(TimeSpan.FromMilliseconds(TIME_BETWEEN_SPEED_UPDATES))
                                                 .Scan(new Timestamped<SpeedCalculationIntermediate>(new SpeedCalculationIntermediate(0, 0), DateTimeOffset.UtcNow), CalculateSpeed)
                                                 .Select(timestamped => timestamped.Value);

            // The seed timestamp is DateTimeOffset.MinValue, so the first update always passes the
            // 50 ms throttle; later updates are dropped unless 50 ms have passed or the status
            // changed.
            var progress = timestamped.Scan(new DownloadProgressEmissionCandidate(DownloadProgress.Empty, DateTimeOffset.MinValue, false), CalculateProgressEmissionCandidate)
                                      .Where(c => c.ShouldEmit)
                                      .Select(c => c.Progress);

            // CombineLatest emits nothing until both branches have produced a value, so the first
            // combined item waits for the first 250 ms sample.
            WhenDownloadProgressChanged = progress.CombineLatest(speedBytesPerSecond)
                                                  .Select(GetCombinedProgress)
                                                  .DistinctUntilChanged();
        }
        else
        {
            // Without speed reporting, subscribers get every raw update unthrottled, and
            // BytesPerSecond stays 0.
            WhenDownloadProgressChanged = _progressSubject;
        }
    }

    public async Task<DownloadResult> DownloadAsync(string url, CancellationToken cancellationToken, Func<IEnumerable<KeyValuePair<string, IEnumerable<string>>>, Task<bool>>? isDuplicate = null, string? downloadLocationPath = null)
    {
        string destination = downloadLocationPath.NullableIsNullOrEmpty() ? _fileSystem.Path.Combine(_fileSystem.Path.GetTempPath(), _fileSystem.Path.GetRandomFileName()) : downloadLocationPath;

        using var client = _restClientFactory.Get();

        // The interceptor fills in Result once the HTTP response arrives; until then it holds
        // empty headers and a length of 0.
        var interceptor = new HeaderGetInterceptor();

        var request = new RestRequest(url) { Interceptors = [interceptor] };

        // A separate source, cancelled whenever the caller's token is, lets the duplicate check
        // stop the copy without touching the caller's token.
        using var internalTokenSource = new CancellationTokenSource();
            
        using var registrationRegistration = cancellationToken.Register(internalTokenSource.Cancel);
            
        using var downloadStream = await client.DownloadStreamAsync(request, cancellationToken).ConfigureAwait(false);

        // No file has been opened yet at this point, so there is nothing to delete on this failure
        // path.
        if (downloadStream is null)
        {
            return new DownloadResult(false, false, null);
        }

        // The copy starts before the duplicate check is awaited, so both run at the same time. The
        // content length is 0 when the response carried none.
        var downloadTask = DoDownloadAsync(downloadStream, destination, interceptor.Result.ContentLength, internalTokenSource.Token).ConfigureAwait(false);

        // On a duplicate, the copy is cancelled and awaited first, which reports Stopped. The
        // partial file is then deleted before a final Completed update is sent. The result means
        // success and duplicate, with no path.
        if (isDuplicate is not null && await isDuplicate(interceptor.Result.Headers).ConfigureAwait(false))
        {
            await internalTokenSource.CancelAsync();
            await downloadTask;
            
            DeleteTemporaryFile(destination);
            
            _progressSubject.OnNext(new DownloadProgress(DownloadStatus.Completed, 100, interceptor.Result.ContentLength, interceptor.Result.ContentLength, 0));
            
            return new DownloadResult(true, true, null);
        }

        // A failed copy, meaning cancellation or an I/O error, leaves a partial file that is
        // removed before reporting failure.
        if (await downloadTask)
        {
            return new DownloadResult(true, false, destination);
        }
        
        DeleteTemporaryFile(destination);
        
        return new DownloadResult(false, false, null);
    }

    /// <summary>
    /// Reads until a chunk returns 0 bytes (or -1 for a null stream). The percentage is totalRead
    /// over contentLength; for example, 2048 of 8192 bytes gives 25. Cancellation and I/O
    /// exceptions become a Stopped update and a false result, while any other exception propagates
    /// to DownloadAsync.
    /// </summary>
    private async Task<bool> DoDownloadAsync(Stream downloadStream, string destination, long contentLength, CancellationToken cancellationToken)
    {
        var buffer = new byte[4096];
            
        long totalRead = 0;

        try
        {
            // FileMode.Create overwrites any file already at the destination.
            using var fileStream = _fileSystem.File.Open(destination, FileMode.Create, FileAccess.Write);
            int bytesRead;
            while ((bytesRead = await CopyBytesAsyncWithStalledObserving(buffer, downloadStream, fileStream, cancellationToken).ConfigureAwait(false)) > 0)
            {
                totalRead += bytesRead;
                    
                _progressSubject.OnNext(new DownloadProgress(DownloadStatus.Active, (int) (totalRead * 100d / contentLength), totalRead, contentLength, 0));
            }
        }
        catch (Exception e) when (e is OperationCanceledException or IOException)
        {
            _progressSubject.OnNext(new DownloadProgress(DownloadStatus.Stopped, (int) (totalRead * 100d / contentLength), totalRead, contentLength, 0));
                
            return false;
        }

        // The Completed update reports contentLength as the received bytes, not the counted total.
        _progressSubject.OnNext(new DownloadProgress(DownloadStatus.Completed, 100, contentLength, contentLength, 0));

        return true;
    }

    private void DeleteTemporaryFile(string destination)
    {
        if (_fileSystem.File.Exists(destination))
        {
            _fileSystem.File.Delete(destination);
        }
    }

    /// <summary>
    /// Races one chunk copy against a 30-second delay. Both share a source that is cancelled with
    /// the outer token, so outer cancellation ends both tasks.
    /// </summary>
    private async Task<int> CopyBytesAsyncWithStalledObserving(byte[] buffer, Stream source, Stream destination, CancellationToken cancellationToken)
    {
        using var starvationCancellation = new CancellationTokenSource();
        using var registrationRegistration = cancellationToken.Register(starvationCancellation.Cancel);

        try
        {
            var copyTask = CopyBytesAsync(buffer, source, destination, starvationCancellation.Token);

            var starvedTask = _delayFactory.Delay(TimeSpan.FromSeconds(30), starvationCancellation.Token);
            
            // The delay task also completes when it is cancelled, so this branch covers both a
            // real stall and outer cancellation. Either way it ends in OperationCanceledException,
            // which DoDownloadAsync treats as a stop.
            if (await Task.WhenAny(copyTask, starvedTask).ConfigureAwait(false) == starvedTask)
            {
                // Logs only when the outer token was not cancelled, so the warning marks a genuine
                // 30-second stall.
                if (!cancellationToken.IsCancellationRequested)
                {
                    _logger.Warning("[{0}] Download failed because of starvation", nameof(DownloadProcess));
                }
                
                throw new OperationCanceledException();
            }

            return await copyTask.ConfigureAwait(false);
        }
        finally
        {
            // Cancels the pending delay after a successful copy so the timer does not keep
            // running; if the delay won, this also abandons the read.
            await starvationCancellation.CancelAsync();
        }
    }
    
    private static async Task<int> CopyBytesAsync(byte[] buffer, Stream source, Stream destination, CancellationToken cancellationToken)
    {
        // Returning -1 ends the copy loop in DoDownloadAsync, because that loop continues only
        // while the count is positive.
        if (source is null)
        {
            return -1;
        }
        
        int bytesRead = await source.ReadAsync(buffer, 0, buffer.Length, cancellationToken).ConfigureAwait(false);
 
        // Only the bytes actually read are written; at end of stream this is a zero-length write.
        await destination.WriteAsync(buffer, 0, bytesRead, cancellationToken).ConfigureAwait(false);
            
        return bytesRead;
    }

    private sealed record HeaderGetResult(IEnumerable<KeyValuePair<string, IEnumerable<string>>> Headers, long ContentLength);

    private sealed class HeaderGetInterceptor : Interceptor
    {
        public HeaderGetResult Result { get; private set; } = new(Array.Empty<KeyValuePair<string, IEnumerable<string>>>(), 0);

        public override async ValueTask AfterHttpRequest(HttpResponseMessage responseMessage, CancellationToken cancellationToken)
        {
            await base.AfterHttpRequest(responseMessage, cancellationToken);
            // The length falls back to 0 when there is no content or no Content-Length header.
            Result = new HeaderGetResult(responseMessage.Headers, responseMessage.Content?.Headers.ContentLength ?? 0);
        }
    }
    
    /// <summary>
    /// Computes the instantaneous rate since the last sample and blends it with the previous rate.
    /// The new rate carries weight elapsed/3, and the old rate carries the rest of a 3-second
    /// window. For example, an old rate of 1000 B/s and 500 bytes over 0.25 s gives a current rate
    /// of 2000. The blend is (2000·0.25 + 1000·2.75)/3 = 1083.
    /// </summary>
    private Timestamped<SpeedCalculationIntermediate> CalculateSpeed(Timestamped<SpeedCalculationIntermediate> oldProgress, Timestamped<DownloadProgress> newProgress)
    {
        long receivedBytesSinceLastTimestamp = newProgress.Value.ReceivedBytes - oldProgress.Value.ReceivedBytes;
        
        TimeSpan timeElapsed = newProgress.Timestamp - oldProgress.Timestamp;

        // With no new bytes, the old state is returned with its old timestamp. The speed figure
        // therefore holds steady, and the next measurement spans the whole idle gap.
        if (receivedBytesSinceLastTimestamp <= 0)
        {
            return oldProgress;
        }

        double currentSpeed = receivedBytesSinceLastTimestamp / timeElapsed.TotalSeconds;

        // Weight new results faster than old ones,
        // adjusting based on how it will fit into three
        // seconds of maximum prior weight.
        // This means if the time between timestamps is over three seconds,
        // old measurements are not weighted towards the speed
        // at all
        long bytesPerSecond = timeElapsed.TotalSeconds >= 3 ? (long) currentSpeed : (long) ((currentSpeed * timeElapsed.TotalSeconds + oldProgress.Value.BytesPerSecond * (3 - timeElapsed.TotalSeconds)) / 3);

        // Avoid oscillation if possible
        static long Abs(long value) => value > 0 ? value : -value;
        // Changes under 2% of the previous rate are ignored. With an old rate of 1000, a new
        // figure of 1015 differs by 15, which is below 20, so 1000 is kept.
        if (Abs(bytesPerSecond - oldProgress.Value.BytesPerSecond) < oldProgress.Value.BytesPerSecond / 50)
        {
            bytesPerSecond = oldProgress.Value.BytesPerSecond;
        }

        return new Timestamped<SpeedCalculationIntermediate>(new SpeedCalculationIntermediate(newProgress.Value.ReceivedBytes, bytesPerSecond), newProgress.Timestamp);
    }

    private DownloadProgressEmissionCandidate CalculateProgressEmissionCandidate(DownloadProgressEmissionCandidate oldCandidate, Timestamped<DownloadProgress> newValue)
    {
        var timeElapsed = newValue.Timestamp - oldCandidate.Timestamp;

        if (oldCandidate.Progress.Status == newValue.Value.Status && timeElapsed.TotalMilliseconds < MINIMUM_TIME_BETWEEN_DOWNLOAD_PROGRESS_NOTIFICATIONS)
        {
            // The suppressed candidate keeps the timestamp of the last emitted update, so the 50
            // ms is measured from the last emission rather than the last arrival.
            return oldCandidate with { ShouldEmit = false };
        }

        return new DownloadProgressEmissionCandidate(newValue.Value, newValue.Timestamp, true);
    }

    private sealed record SpeedCalculationIntermediate(long ReceivedBytes, long BytesPerSecond);

    private sealed record DownloadProgressEmissionCandidate(DownloadProgress Progress, DateTimeOffset Timestamp, bool ShouldEmit);

    private DownloadProgress GetCombinedProgress((DownloadProgress progress, SpeedCalculationIntermediate speed) tuple)
    {
        var (progress, speed) = tuple;
        // Writes the speed into the progress instance itself and returns that same instance.
        progress.BytesPerSecond = speed.BytesPerSecond;

        return progress;
    }
}
