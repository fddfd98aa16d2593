/*
 * Holds logging settings in a settings store. MaxLogs and RotateTime are read and written through
 * the base GetValue and SetValue. The last rotation's time, receipt and log count live apart in a
 * JSON side file next to the settings file. That file is written to a temporary file and then
 * swapped in, and each rotation getter reads and validates it anew. If the side file is missing or
 * invalid, LastRotation falls back to the store value, while the receipt and log count fall back
 * to Guid.Empty and 0.
 */
using System;
using System.IO;
using System.Text.Json;
using Pro.Common.DataStore;
using Pro.Common.Time;

namespace Pro.Common.Logging;

internal class LogSettings : StoreBase
{
    private static readonly TimeSlice RotateTimeDefault = TimeSlice.FromDays(7);
    private static readonly DateTime LastRotationDefault = DateTime.MinValue;
    private const int MaxLogsDefault = 10;
    private const int MaxLogsMaximum = 100;

    private readonly string _rotationStateFile;

    public int MaxLogs
    {
        // The stored value is clamped, so 0 reads as 1 and 250 reads as 100, while the setter
        // stores any value unclamped.
        get => Math.Clamp(GetValue("MaxLogs", MaxLogsDefault), 1, MaxLogsMaximum);
        set => SetValue("MaxLogs", value);
    }

    public TimeSlice RotateTime
    {
        get => GetValue("RotateTime", RotateTimeDefault);
        set => SetValue("RotateTime", value);
    }

    public DateTime LastRotation
    {
        get
        {
            if (!TryReadRotationState(out var state))
            {
                // Used only when the side file is missing, unreadable or fails validation.
                return GetValue("LastRotation", LastRotationDefault);
            }

            return state.LastRotation;
        }
    }

    public Guid LastRotationReceipt
    {
        get
        {
            if (!TryReadRotationState(out var state))
            {
                return Guid.Empty;
            }

            return state.Receipt;
        }
    }

    public int LastRotationMaxLogs
    {
        get
        {
            if (!TryReadRotationState(out var state))
            {
                // Zero lies outside the valid range of 1 to 100, so callers can tell it apart from
                // a real count.
                return 0;
            }

            return state.MaxLogs;
        }
    }

    public LogSettings(string settingsFile)
        : base(settingsFile, createIfNotExists: true, logExitValue: true)
    {
        // A settings file named "log.json" gets the side file "log.json.rotation-state.json".
        _rotationStateFile = settingsFile + ".rotation-state.json";
    }

    /// <summary>
    /// Returns true only if the side file read back afterwards holds exactly these values. Values
    /// that fail read validation, such as a maxLogs of 0 or an empty receipt, therefore yield false
    /// even after the file is written.
    /// </summary>
    public bool TryPersistLastRotation(DateTime lastRotation, Guid receipt, int maxLogs, Action? stateStaged = null)
    {
        var state = new RotationState(lastRotation, receipt, maxLogs);
        var tempFile = _rotationStateFile + ".tmp";

        try
        {
            using (var mutationStream = new FileStream(tempFile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                JsonSerializer.Serialize(mutationStream, state);
                // The temporary file is forced to disk before stateStaged runs and before it
                // replaces the real file.
                mutationStream.Flush(flushToDisk: true);
            }

            stateStaged?.Invoke();

            // File.Replace needs an existing destination, so the first write moves the file
            // instead.
            if (File.Exists(_rotationStateFile))
            {
                File.Replace(tempFile, _rotationStateFile, null);
            }
            else
            {
                File.Move(tempFile, _rotationStateFile);
            }

            // Record equality compares all three members.
            return TryReadRotationState(out var committed) && committed == state;
        }
        catch (IOException)
        {
            // The temporary file may be left behind, and FileMode.Create truncates it on the next
            // attempt.
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
    }

    private bool TryReadRotationState(out RotationState state)
    {
        // The out value is meaningful only when true is returned.
        state = null!;

        try
        {
            if (!File.Exists(_rotationStateFile))
            {
                return false;
            }

            var parsedState = JsonSerializer.Deserialize<RotationState>(File.ReadAllText(_rotationStateFile));
            if (parsedState is null ||
                parsedState.Receipt == Guid.Empty ||
                parsedState.LastRotation == default ||
                parsedState.MaxLogs is < 1 or > MaxLogsMaximum)
            {
                return false;
            }

            state = parsedState;
            return true;
        }
        catch (IOException)
        {
            return false;
        }
        catch (UnauthorizedAccessException)
        {
            return false;
        }
        catch (JsonException)
        {
            return false;
        }
    }

    private sealed record RotationState(DateTime LastRotation, Guid Receipt, int MaxLogs);
}
