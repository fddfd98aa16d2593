using System.Globalization;
using System.IO;

namespace Pro.Common.Logging;

/// <summary>
/// Pro.Common's process-wide log: each entry is written as one line ("time [LEVEL] text") to every output added
/// with <see cref="AddOutput"/>; with no output, entries go nowhere. The text is formatted with the args that follow it.
/// </summary>
public static class Log
{
    private static readonly List<TextWriter> Outputs = new();
    private static readonly Lock OutputsLock = new();

    public static void AddOutput(TextWriter output)
    {
        using (OutputsLock.EnterScope())
        {
            Outputs.Add(output);
        }
    }

    public static void Debug(string message, params object[] args) => Write("DEBUG", message, args);

    public static void DebugWarning(string message, params object[] args) => Write("DEBUG WARNING", message, args);

    public static void Info(string message, params object[] args) => Write("INFO", message, args);

    public static void Warning(string message, params object[] args) => Write("WARNING", message, args);

    public static void Error(string message, params object[] args) => Write("ERROR", message, args);

    public static void Error(Exception ex) => Write("ERROR", ex.ToString(), Array.Empty<object>());

    private static void Write(string level, string message, object[] args)
    {
        var text = args.Length == 0 ? message : string.Format(CultureInfo.InvariantCulture, message, args);
        var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {text}";
        using (OutputsLock.EnterScope())
        {
            foreach (var output in Outputs)
            {
                output.WriteLine(line);
                output.Flush();
            }
        }
    }
}
