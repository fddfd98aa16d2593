/*
 * Keeps string settings in a text file of "key=value;" lines, with a dictionary cache in front of
 * it. The file is read once, lazily, on first access. Writes and removals change the cache under a
 * lock and then persist it. Persisting means either rewriting the whole file at once or restarting
 * a two-second DispatcherTimer, so that a burst of changes ends in a single rewrite. Values are
 * escaped on write and unescaped on read so that each entry stays on one line.
 */
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Threading;

using Pro.Common.Logging;

using Timer = System.Windows.Threading.DispatcherTimer;

namespace Pro.Common.DataStore.Storage;

using Log = Pro.Common.Logging.Log;

internal partial class FileStorage : IStorage
{
    private readonly string _filename;
    private readonly bool _allowWriting;
    private bool _isLoaded;
    /// <summary>
    /// This is null when groupWrites is false, and in that case every change rewrites the file
    /// immediately.
    /// </summary>
    private readonly Timer? _writeTimer;
    private static readonly TimeSpan WriteDelayTime = TimeSpan.FromSeconds(2);
    private readonly Lock _fileCacheGate = new();
    private readonly Dictionary<string, string> _fileCache = [];

    public FileStorage(string filename, bool allowWriting = true, bool groupWrites = true)
    {
        _filename = filename;
        _allowWriting = allowWriting;
        if (groupWrites)
        {
            // A DispatcherTimer raises Tick on the dispatcher of the thread that created it, so
            // the delayed write needs that dispatcher to be running.
            _writeTimer = new Timer(DispatcherPriority.Background)
            {
                Interval = WriteDelayTime
            };

            _writeTimer.Tick += OnWriteFile;
        }
    }

    /// <summary>
    /// The key is the shortest text before the first '='. The value runs greedily up to a ';' that
    /// ends the line or is followed by whitespace and a '#' comment. For example, "Theme=Dark; #
    /// ui" gives key "Theme" and value "Dark". Lines without a closing ';' do not match.
    /// </summary>
    [GeneratedRegex(@"^(.+?)=(.*);(?:$|\s*\#.*)")]
    private static partial Regex KeyValuePattern();

    public bool TryReadValue(string key, [NotNullWhen(true)] out string? value)
    {
        using (_fileCacheGate.EnterScope())
        {
            EnsureFileLoaded();
            return _fileCache.TryGetValue(key, out value);
        }
    }

    public void WriteValue(string key, string value)
    {
        if (!_allowWriting)
        {
            throw new Exception("Storage is read-only");
        }

        using (_fileCacheGate.EnterScope())
        {
            EnsureFileLoaded();

            _fileCache[key] = value;

            if (_writeTimer is not null)
            {
                // Stopping and then starting resets the interval, so the file is written two
                // seconds after the last change in a burst.
                _writeTimer.Stop();
                _writeTimer.Start();
            }
            else
            {
                WriteFile();
            }
        }
    }

    public void RemoveValue(string key)
    {
        if (!_allowWriting)
        {
            throw new Exception("Storage is read-only");
        }

        using (_fileCacheGate.EnterScope())
        {
            EnsureFileLoaded();

            _fileCache.Remove(key);

            if (_writeTimer is not null)
            {
                _writeTimer.Stop();
                _writeTimer.Start();
            }
            else
            {
                WriteFile();
            }
        }
    }

    private void EnsureFileLoaded()
    {
        if (_isLoaded)
        {
            return;
        }

        // The flag is set before reading, so a missing file gives an empty cache and is not looked
        // for again on later calls.
        _isLoaded = true;

        // The file never replaces the cache once loaded, so edits made to the file afterwards are
        // not seen and are overwritten by the next write.
        _fileCache.Clear();

        if (!File.Exists(_filename))
        {
            return;
        }

        var allLines = File.ReadLines(_filename);
        foreach (var line in allLines)
        {
            var trimmed = line.Trim();
            // Only whole-line comments are skipped here. Trailing comments are handled by the
            // pattern.
            if (trimmed.StartsWith('#'))
            {
                continue;
            }

            var match = KeyValuePattern().Match(trimmed);
            if (!match.Success)
            {
                continue;
            }

            // If a key appears more than once, the last occurrence wins.
            _fileCache[match.Groups[1].Value] = match.Groups[2].Value.Unescape();
        }
    }

    private void OnWriteFile(object? sender, EventArgs e)
    {
        WriteFile();
    }

    private void WriteFile()
    {
        // WriteFile is also called from inside WriteValue, RemoveValue and UpdateSettingsFile
        // while they hold this lock, which works because Lock allows the owning thread to enter
        // again.
        using (_fileCacheGate.EnterScope())
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(_filename) ?? string.Empty);

                // FileMode.Create truncates the file, so comments and unparsed lines in it are
                // lost, and keys are written in dictionary order.
                using var fileStream = new FileStream(_filename, FileMode.Create, FileAccess.Write);
                using var writer = new StreamWriter(fileStream);
                foreach (var kv in _fileCache)
                {
                    writer.WriteLine("{0}={1};", kv.Key, kv.Value?.Escape() ?? string.Empty);
                }
            }
            catch (UnauthorizedAccessException e)
            {
                // Only access-denied errors are logged. Other I/O exceptions propagate to the
                // caller, or to the dispatcher when the timer triggered the write.
                Log.Error("Unable to access file \"{0}\" with error :{1}", _filename, e);
            }
            finally
            {
                // Stopping here cancels a pending tick, so a direct write is not followed by a
                // second, redundant one.
                _writeTimer?.Stop();
            }
        }
    }

    public void UpdateSettingsFile()
    {
        using (_fileCacheGate.EnterScope())
        {
            // Forces a rewrite in the canonical format even when nothing changed, for example to
            // strip comments or normalise escaping.
            EnsureFileLoaded();
            WriteFile();
        }
    }
}
