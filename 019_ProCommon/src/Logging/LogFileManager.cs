/*
 * Opens one process's log file under a root folder and rotates the numbered history files first,
 * when the rotation interval has passed. Startup runs under a process lock and a cross-process
 * named mutex built from the root path and log name, so only one StartLogging per name moves files
 * at a time. Rotation first moves every existing file to a uniquely tagged .rotation name, then
 * shifts the history files up one slot. It then records the new timestamp and rotation id in
 * settings before moving the current log into slot 1. On the next start, leftover .rotation files
 * are rolled forward when their id matches the recorded receipt, and rolled back otherwise.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Pro.Common.FileSystem;
using Pro.Common.Time;

namespace Pro.Common.Logging;

/// <summary>
/// All state is static, so the process tracks one root and one log name; each StartLogging call
/// overwrites the fields below.
/// </summary>
public static class LogFileManager
{
    #region Variables

    /// <summary>
    /// Set by StartLogging; GetLogPath throws an IOException while it is still null.
    /// </summary>
    private static string? _rootPath;
    /// <summary>
    /// The effective base name, which may carry a letter suffix such as "app.a". GetLogFilePath and
    /// TryGetLogIndex use it, so rotation and recovery only touch this name's files.
    /// </summary>
    private static string? _logName;

    /// <summary>
    /// Assigned in StartLogging before any rotation or recovery runs; supplies the rotation
    /// interval, MaxLogs and the last rotation receipt.
    /// </summary>
    private static LogSettings _settings = null!;
    /// <summary>
    /// Serializes StartLogging within the process; the named mutex in StartLogging covers other
    /// processes.
    /// </summary>
    private static readonly Lock _stateLock = new();
    /// <summary>
    /// Optional callbacks, null unless assigned, invoked right after the step each name describes
    /// during startup or rotation.
    /// </summary>
    private static Action? _rotationPreflightCompletedForTesting;
    private static Action<int>? _rotationEntryStagedForTesting;
    private static Action<int>? _rotationEntryCommittedForTesting;
    private static Action? _rotationMutexWaitingForTesting;
    private static Action? _rotationStateStagedForTesting;
    private static Action? _rotationStatePersistedForTesting;

    /// <summary>
    /// One history slot taking part in a rotation: its index, the name it held before rotation, and
    /// where it was staged.
    /// </summary>
    private sealed class RotationEntry
    {
        public RotationEntry(int index, string originalPath)
        {
            Index = index;
            OriginalPath = originalPath;
            // Left empty until staging; the restore code then sees File.Exists return false for
            // it, and so judges the entry by whether its original is still present.
            StagedPath = string.Empty;
        }

        public int Index { get; }
        public string OriginalPath { get; }
        public string StagedPath { get; set; }
    }

    /// <summary>
    /// Completed also covers "not due yet". Deferred means files are back in place or were never
    /// moved. Recovered means leftover staging from an earlier run was resolved. RecoveryIncomplete
    /// means some .rotation files could not be placed.
    /// </summary>
    private enum RotationResult
    {
        Completed,
        Deferred,
        Recovered,
        RecoveryIncomplete
    }

    #endregion

    #region Functions

    private static string GetLogFilePath(string rootPath, string logName) => Path.Combine(rootPath, logName + ".log");

    /// <summary>
    /// Index 0 maps to "app.log" and index 3 to "app.3.log". Any index of 0 or less gives the
    /// unnumbered current file.
    /// </summary>
    private static string GetLogFilePath(int index = 0) => 
        GetLogFilePath(GetLogPath(), _logName + (index <= 0 ? string.Empty : "." + index.ToString(CultureInfo.InvariantCulture)));

    private static string GetLogPath()
    {
        if (_rootPath == null)
            throw new IOException("Log file root path not defined");

        return _rootPath;
    }

    /// <summary>
    /// Returns the full path of the log file that is now attached to Log. The order below matters:
    /// name choice, settings, then recovery or rotation, then opening the writer. That way the
    /// writer never holds a file that rotation still has to move.
    /// </summary>
    public static string StartLogging(string rootPath, string logName, Encoding encoding)
    {
        lock (_stateLock)
        {
            if (!Directory.Exists(rootPath))
                Directory.CreateDirectory(rootPath);

            _rootPath = rootPath;

            // Different StartLogging processes for the same root and name compute the same mutex
            // name, so their recovery and rotation steps cannot interleave.
            using var rotationMutex = new Mutex(false, GetRotationMutexName(rootPath, logName));
            var ownsMutex = false;

            try
            {
                _rotationMutexWaitingForTesting?.Invoke();

                try
                {
                    ownsMutex = rotationMutex.WaitOne();
                }
                catch (AbandonedMutexException)
                {
                    // An abandoned mutex is still acquired by this thread, so it must be released
                    // in the finally block like a normal acquisition.
                    ownsMutex = true;
                }

                _logName = GetValidLogFilename(_rootPath, logName);
                // The settings file is named from the caller's logName, not the suffixed _logName,
                // so every suffixed variant reads and writes one rotation timestamp and receipt.
                _settings = new(Path.Combine(rootPath, logName + ".proPref"));

                var rootRecoveryResult = RecoverInterruptedRotations();
                // When leftover .rotation files were found, their recovery result stands in for
                // rotation, and no new rotation is tried during this start.
                var rootResult = rootRecoveryResult ?? RotateLogs();

                // After an incomplete recovery the base name is skipped, and a lettered name like
                // "app.a" is chosen instead of appending next to unresolved files.
                if (rootResult == RotationResult.RecoveryIncomplete)
                    _logName = GetValidLogFilename(_rootPath, logName, false);

                var logPath = GetLogFilePath();
                // Append mode keeps earlier content when the file was not rotated. FileShare.Read
                // lets other readers view the log while this writer holds it.
                Log.AddOutput(new StreamWriter(logPath, encoding,
                                               new()
                                               {
                                                   Access = FileAccess.Write,
                                                   Mode = FileMode.Append,
                                                   Share = FileShare.Read
                                               }));

                if (rootResult == RotationResult.Deferred)
                    Log.Warning("Log rotation was deferred because a historical log file is in use.");
                else if (rootResult == RotationResult.RecoveryIncomplete)
                    Log.Error("Log rotation rollback was incomplete; recoverable .rotation files were retained.");

                // Checked separately from rootResult, so a successful recovery is still reported
                // even though no rotation ran.
                if (rootRecoveryResult == RotationResult.Recovered)
                    Log.Warning("Recovered files from an interrupted log rotation.");

                return logPath;
            }
            finally
            {
                if (ownsMutex)
                    rotationMutex.ReleaseMutex();
            }
        }
    }

    /// <summary>
    /// Builds a session-scoped mutex name that is the same for any spelling of the same folder and
    /// name. It uses the full path, drops the trailing separator and upper-cases the text, then
    /// applies SHA-256 so the name has a fixed length and only hex characters.
    /// </summary>
    private static string GetRotationMutexName(string rootPath, string logName)
    {
        var normalizedPath = Path.TrimEndingDirectorySeparator(Path.GetFullPath(rootPath)).ToUpperInvariant();
        var identity = normalizedPath + '\0' + logName.ToUpperInvariant();
        var hash = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(identity)));

        return @"Local\MelvoVio.LogRotation." + hash;
    }

    /// <summary>
    /// Tries "app" first (unless includeBaseName is false), then "app.a" through "app.z". It
    /// returns the first name whose .log file FileHelper.WaitForFileAccess accepts within a 1 ms
    /// slice, and throws an IOException once all 26 suffixes fail.
    /// </summary>
    private static string GetValidLogFilename(string rootPath, string baseLogFileName, bool includeBaseName = true)
    {
        // Check without suffix if it's allowed
        var path = GetLogFilePath(rootPath, baseLogFileName);
        if (includeBaseName && (bool)FileHelper.WaitForFileAccess(path, false, TimeSlice.FromMilliseconds(1)))
            return baseLogFileName;

        // Have to check suffixes
        for (var c = 'a'; c <= 'z'; c++)
        {
            var withSuffix = $"{baseLogFileName}.{c}";
            path = GetLogFilePath(rootPath, withSuffix);

            if ((bool)FileHelper.WaitForFileAccess(path, false, TimeSlice.FromMilliseconds(1)))
                return withSuffix;
        }

        throw new IOException("Unable to find accessible log file base name.");
    }

    /// <summary>
    /// Performs one rotation. On any failure before the timestamp is persisted, it puts the files
    /// back and reports Deferred, or RecoveryIncomplete if restoring also failed. After
    /// persistence, a failure leaves the .rotation files for RecoverInterruptedRotations to finish
    /// on the next start.
    /// </summary>
    private static RotationResult RotateLogs()
    {
        if (_settings == null)
            throw new InvalidOperationException();

        // Check last time we rotated
        if (DateTime.Now - _settings.LastRotation < _settings.RotateTime)
            return RotationResult.Completed;

        // Initialized before the try so both catch blocks can restore whatever was staged or
        // committed when the exception was thrown.
        var existingEntries = Array.Empty<RotationEntry>();
        var committedEntries = new List<RotationEntry>();
        Guid rotationId;
        string rotationMarker;

        try
        {
            // Enumerate every historical file once. Missing files are not filesystem I/O
            // failures and are deliberately not staged or restored.
            existingEntries = Enumerable.Range(0, _settings.MaxLogs)
                                       .Select(index => new RotationEntry(index, GetLogFilePath(index)))
                                       .Where(entry => File.Exists(entry.OriginalPath))
                                       .ToArray();

            // Do not move any file or persist rotation state until every existing
            // historical partner currently permits non-shared access.
            if (existingEntries.Any(entry => !(bool)FileHelper.WaitForFileAccess(entry.OriginalPath, true,
                                                                                TimeSlice.FromMilliseconds(150),
                                                                                FileAccess.ReadWrite, false)))
                return RotationResult.Deferred;

            _rotationPreflightCompletedForTesting?.Invoke();

            // One id per rotation serves both as the staging marker in file names and as the
            // receipt persisted in settings. Recovery uses it to tell a committed rotation from an
            // abandoned one.
            rotationId = Guid.NewGuid();
            rotationMarker = rotationId.ToString("N");
            foreach (var entry in existingEntries)
            {
                // For example, "app.2.log" becomes "app.2.log.<32 hex digits>.rotation". While
                // staged, no numbered slot is occupied, so the later moves never land on an
                // existing file.
                entry.StagedPath = entry.OriginalPath + "." + rotationMarker + ".rotation";

                // A failed move leaves this file and all later ones at their original names.
                // RestoreRotation therefore only has to move back the files that were staged
                // earlier.
                if (!TryRotateFile(() => File.Move(entry.OriginalPath, entry.StagedPath)))
                    return RestoreRotation(existingEntries) ? RotationResult.Deferred : RotationResult.RecoveryIncomplete;

                _rotationEntryStagedForTesting?.Invoke(entry.Index);
            }

            // With MaxLogs 4, slot 2 moves to 3 and then slot 1 moves to 2. Slot 0 waits until the
            // timestamp is persisted, and slot 3 is the oldest one to delete, so neither is
            // shifted here.
            foreach (var entry in existingEntries.Where(entry => entry.Index > 0 && entry.Index < _settings.MaxLogs - 1)
                                                 .OrderByDescending(entry => entry.Index))
            {
                if (!TryRotateFile(() => File.Move(entry.StagedPath, GetLogFilePath(entry.Index + 1))))
                    return RestoreRotation(existingEntries, committedEntries)
                               ? RotationResult.Deferred
                               : RotationResult.RecoveryIncomplete;

                committedEntries.Add(entry);
                _rotationEntryCommittedForTesting?.Invoke(entry.Index);
            }

            // Durably expose the new-log timestamp before moving .log to .log.1.
            // This prevents restart storms: even after external crash/termination,
            // a restart during the unavailable-log interval sees this timestamp
            // and keeps using the suffixed file instead of rotating again.
            if (!_settings.TryPersistLastRotation(
                    DateTime.Now, rotationId, _settings.MaxLogs, _rotationStateStagedForTesting))
                return RestoreRotation(existingEntries, committedEntries)
                           ? RotationResult.Deferred
                           : RotationResult.RecoveryIncomplete;

            _rotationStatePersistedForTesting?.Invoke();

            // From here on the receipt is durable, so failures return RecoveryIncomplete without
            // restoring, and recovery completes this rotation forward on the next start.
            var current = existingEntries.FirstOrDefault(entry => entry.Index == 0);
            if (current != null)
            {
                // With MaxLogs 1 there is no slot 1. The staged current log is then also the
                // oldest entry, and the delete below removes it.
                if (_settings.MaxLogs > 1 &&
                    !TryRotateFile(() => File.Move(current.StagedPath, GetLogFilePath(1))))
                    return RotationResult.RecoveryIncomplete;

                if (_settings.MaxLogs > 1)
                    committedEntries.Add(current);

                _rotationEntryCommittedForTesting?.Invoke(current.Index);
            }

            // The file staged from the last slot, index MaxLogs - 1, falls out of retention and is
            // deleted instead of shifted.
            var oldest = existingEntries.FirstOrDefault(entry => entry.Index == _settings.MaxLogs - 1);
            if (oldest != null && !TryRotateFile(() => File.Delete(oldest.StagedPath)))
                return RotationResult.RecoveryIncomplete;

            return RotationResult.Completed;
        }
        catch (IOException)
        {
            return RestoreAfterFailure(existingEntries, committedEntries);
        }
        catch (UnauthorizedAccessException)
        {
            return RestoreAfterFailure(existingEntries, committedEntries);
        }
    }

    /// <summary>
    /// Used after an unexpected exception. If no entry has a staged file on disk and none was
    /// committed, nothing moved, so it reports Deferred without touching the filesystem.
    /// </summary>
    private static RotationResult RestoreAfterFailure(
        IReadOnlyCollection<RotationEntry> entries,
        IReadOnlyCollection<RotationEntry> committed)
    {
        // Nothing was staged or committed, so there is nothing to restore.
        if (!entries.Any(entry => !string.IsNullOrEmpty(entry.StagedPath) &&
                                  (File.Exists(entry.StagedPath) || committed.Contains(entry))))
            return RotationResult.Deferred;

        return RestoreRotation(entries, committed)
                   ? RotationResult.Deferred
                   : RotationResult.RecoveryIncomplete;
    }

    /// <summary>
    /// Returns null when no .rotation files exist, which tells StartLogging to go on with a normal
    /// rotation. Any I/O or access failure is reported as RecoveryIncomplete rather than thrown.
    /// </summary>
    private static RotationResult? RecoverInterruptedRotations()
    {
        try
        {
            // Startup serialization prevents a new StartLogging call from moving .log
            // while this recovery is rolling a dead host's file back or forward.
            var transactionEntries = GetInterruptedRotationEntries();
            if (transactionEntries.Length == 0)
                return null;

            var recoveredSafely = true;
            // A group whose marker equals the persisted receipt had its timestamp committed, so it
            // is finished forward using the max-logs value stored with that receipt. Every other
            // marker is rolled back.
            foreach (var transaction in transactionEntries.GroupBy(item => item.TransactionId))
                recoveredSafely &= _settings != null && transaction.Key == _settings.LastRotationReceipt
                                       ? CompleteInterruptedRotation(transaction, _settings.LastRotationMaxLogs)
                                       : RestoreInterruptedRotation(transaction);

            return recoveredSafely ? RotationResult.Recovered : RotationResult.RecoveryIncomplete;
        }
        catch (IOException)
        {
            return RotationResult.RecoveryIncomplete;
        }
        catch (UnauthorizedAccessException)
        {
            return RotationResult.RecoveryIncomplete;
        }
    }

    /// <summary>
    /// Finishes a rotation whose receipt was persisted. It places or preserves the staged current
    /// log, deletes the staged oldest file, and moves any other staged file to a recovered name
    /// instead of a numbered slot.
    /// </summary>
    private static bool CompleteInterruptedRotation(
        IEnumerable<(RotationEntry Entry, Guid TransactionId)> transaction,
        int maxLogs)
    {
        var entries = transaction.Select(item => item.Entry).ToArray();

        // The marker timestamp is durable, and this receipt identifies the completed
        // transaction for the running settings file. The immediately prior .log.1 was
        // necessarily moved into the newly vacated final slot before publication.
        // Preserve a lost creator's ownerless .1 under a transaction-specific name so
        // either stale .1 snapshot stays recoverable; never ensure-delete an occupied
        // committed .log.1.
        var current = entries.FirstOrDefault(entry => entry.Index == 0);
        if (current != null)
        {
            if (maxLogs == 1)
            {
                // A one-file policy has no final .log.1 slot. Keeping the oldest staged
                // file would perpetuate the oversized historical file (and its owner's
                // exclusive lock), whereas dropping it is the policy's retention result.
                if (!TryRotateFile(() => File.Delete(current.StagedPath)))
                    return false;
            }
            else
            {
            // If slot 1 is already taken, the staged current log goes to a recovered name, so
            // neither file is overwritten or deleted.
            var committedPath = GetLogFilePath(1);
            if (File.Exists(committedPath))
            {
                var recoveredPath = GetRecoveredLogPath(current.OriginalPath, transaction.First().TransactionId);
                if (!TryRotateFile(() => File.Move(current.StagedPath, recoveredPath)))
                    return false;
            }
            else if (!TryRotateFile(() => File.Move(current.StagedPath, committedPath)))
            {
                return false;
            }
            }
        }

        var recoveredSafely = true;
        // With maxLogs 4, a staged "app.3.log" is deleted as the retention result. A staged
        // "app.1.log" goes to "app.1.recovered.<marker>.log".
        foreach (var entry in entries.Where(entry => entry.Index != 0))
        {
            if (entry.Index == maxLogs - 1)
            {
                recoveredSafely &= TryRotateFile(() => File.Delete(entry.StagedPath));
                continue;
            }

            var recoveredPath = GetRecoveredLogPath(entry.OriginalPath, transaction.First().TransactionId);
            recoveredSafely &= TryRotateFile(() => File.Move(entry.StagedPath, recoveredPath));
        }

        return recoveredSafely;
    }

    /// <summary>
    /// Undoes a rotation whose receipt was never persisted. Each staged file returns to its
    /// original name, or to a recovered name when that name is taken. It keeps going after a failed
    /// move so that as many files as possible are placed.
    /// </summary>
    private static bool RestoreInterruptedRotation(
        IEnumerable<(RotationEntry Entry, Guid TransactionId)> transaction)
    {
        var recoveredSafely = true;

        // Historical indexes are disjoint. Processing descending also frees the highest
        // index before a multi-file chain reaches a possibly occupied .log.1 slot.
        foreach (var (entry, transactionId) in transaction.OrderByDescending(item => item.Entry.Index))
        {
            if (!File.Exists(entry.OriginalPath))
            {
                recoveredSafely &= TryRotateFile(() => File.Move(entry.StagedPath, entry.OriginalPath));
                continue;
            }

            // A marker is not an ownership token. If another process reclaimed the
            // final name after the interrupted run's last-rotation write, recovery
            // preserves that independent file under a transaction-specific path.
            // Overwriting it is not allowed.
            var recoveredPath = GetRecoveredLogPath(entry.OriginalPath, transactionId);
            recoveredSafely &= TryRotateFile(() => File.Move(entry.StagedPath, recoveredPath));
        }

        return recoveredSafely;
    }

    /// <summary>
    /// Collects every .rotation file in the root that parses as one of this logger's slots together
    /// with its rotation marker. Unrelated or malformed names are skipped rather than treated as
    /// errors.
    /// </summary>
    private static (RotationEntry Entry, Guid TransactionId)[] GetInterruptedRotationEntries()
    {
        var entries = new List<(RotationEntry Entry, Guid TransactionId)>();

        foreach (var stagedFile in Directory.GetFiles(GetLogPath(), "*.rotation"))
        {
            var fileName = Path.GetFileName(stagedFile);
            if (!fileName.EndsWith(".rotation", StringComparison.OrdinalIgnoreCase))
                continue;

            // "app.2.log.<32 hex digits>.rotation" splits at the last dot into the marker and
            // "app.2.log". The marker must parse as a GUID in "N" format and the remainder must
            // map to a slot index.
            var source = fileName[..^".rotation".Length];
            var transactionSeparator = source.LastIndexOf('.');
            if (transactionSeparator < 0)
                continue;

            var markerText = source[(transactionSeparator + 1)..];
            var originalFileName = source[..transactionSeparator];
            if (!Guid.TryParseExact(markerText, "N", out var transactionId))
                continue;

            if (!TryGetLogIndex(originalFileName, out var index))
                continue;

            var originalPath = Path.Combine(GetLogPath(), originalFileName);
            entries.Add((new(index, originalPath) { StagedPath = stagedFile }, transactionId));
        }

        return entries.ToArray();
    }

    /// <summary>
    /// Maps "app.log" to 0 and "app.N.log" to N for N from 1 to 99. The text must be in canonical
    /// form, so "app.07.log", "app.+7.log" and "app.recovered.&lt;hex&gt;.log" are all rejected.
    /// </summary>
    private static bool TryGetLogIndex(string fileName, out int index)
    {
        index = 0;
        if (string.Equals(fileName, _logName + ".log", StringComparison.OrdinalIgnoreCase))
            return true;

        var prefix = _logName + ".";
        const string suffix = ".log";
        if (!fileName.StartsWith(prefix, StringComparison.OrdinalIgnoreCase) ||
            !fileName.EndsWith(suffix, StringComparison.OrdinalIgnoreCase) ||
            fileName.Length <= prefix.Length + suffix.Length)
            return false;

        var numberText = fileName[prefix.Length..^suffix.Length];

        // Recovery filenames contain the GUID and other suffixes. Invariant digits
        // only let ownerless/rotation recovery inspect this logger's declared files.
        return int.TryParse(
                   numberText,
                   NumberStyles.None,
                   CultureInfo.InvariantCulture,
                   out index)
               && index is >= 1 and <= 99
               && string.Equals(numberText, index.ToString(CultureInfo.InvariantCulture), StringComparison.Ordinal);
    }

    /// <summary>
    /// "app.2.log" with marker X becomes "app.2.recovered.X.log". If that exists, ".1", ".2" and so
    /// on are inserted before ".log" until the name is free, so an existing file is never
    /// overwritten.
    /// </summary>
    private static string GetRecoveredLogPath(string originalPath, Guid transactionId)
    {
        var directory = Path.GetDirectoryName(originalPath) ?? GetLogPath();
        var filename = Path.GetFileNameWithoutExtension(originalPath);
        var suffix = transactionId.ToString("N");
        var path = Path.Combine(directory, $"{filename}.recovered.{suffix}.log");

        for (var collisionIndex = 1; File.Exists(path); collisionIndex++)
            path = Path.Combine(directory, $"{filename}.recovered.{suffix}.{collisionIndex}.log");

        return path;
    }

    /// <summary>
    /// Runs a move or delete up to three times. Only sharing and lock violations are retried, after
    /// 25 ms and then 50 ms. Any other IOException or an UnauthorizedAccessException returns false
    /// at once, and other exception types propagate to the caller.
    /// </summary>
    private static bool TryRotateFile(Action operation)
    {
        for (var attempt = 0; attempt < 3; attempt++)
        {
            try
            {
                operation();
                return true;
            }
            catch (IOException exception) when (IsSharingOrLockViolation(exception))
            {
                if (attempt == 2)
                    return false;

                Thread.Sleep(25 * (attempt + 1));
            }
            catch (IOException)
            {
                return false;
            }
            catch (UnauthorizedAccessException)
            {
                return false;
            }
        }

        return false;
    }

    private static bool IsSharingOrLockViolation(IOException exception)
    {
        // The Win32 error code sits in the low 16 bits of the HRESULT; for example, 0x80070020
        // yields 32.
        var errorCode = exception.HResult & 0xFFFF;

        // 32 == ERROR_SHARING_VIOLATION, 33 == ERROR_LOCK_VIOLATION.
        return errorCode is 32 or 33;
    }

    /// <summary>
    /// Undoes a partial rotation and returns false if any entry could not be placed back. Committed
    /// entries return from their shifted slot, and the rest return from their staging name.
    /// </summary>
    private static bool RestoreRotation(
        IReadOnlyCollection<RotationEntry> entries,
        IReadOnlyCollection<RotationEntry>? committed = null)
    {
        var recoverSafely = true;
        var committedEntries = committed ?? Array.Empty<RotationEntry>();

        // Ascending restore is the inverse of descending forward rotation: each restored
        // file reclaims a lower slot before its predecessor returns to it.
        foreach (var entry in committedEntries.OrderBy(entry => entry.Index))
        {
            // Committed entries sit one slot above their original, so entry 1 is read back from
            // "app.2.log". Restoring 1 before 2 matters: entry 2 can only return to "app.2.log"
            // once entry 1 has left it, because TryRestoreRotationEntry refuses occupied targets.
            var stagedPath = GetLogFilePath(entry.Index + 1);
            recoverSafely &= TryRestoreRotationEntry(stagedPath, entry.OriginalPath);
        }

        // Uncommitted entries include those whose StagedPath is still empty. For those, success
        // just means the original file is still in place.
        foreach (var entry in entries.Except(committedEntries).OrderByDescending(entry => entry.Index))
            recoverSafely &= TryRestoreRotationEntry(entry.StagedPath, entry.OriginalPath);

        return recoverSafely;
    }

    /// <summary>
    /// Moves a file back only when its original name is free, and never overwrites. When the staged
    /// file is absent, it reports success only if the original name is already occupied.
    /// </summary>
    private static bool TryRestoreRotationEntry(string stagedPath, string originalPath)
    {
        if (File.Exists(stagedPath))
            return !File.Exists(originalPath) && TryRotateFile(() => File.Move(stagedPath, originalPath));

        return File.Exists(originalPath);
    }

    #endregion
}
