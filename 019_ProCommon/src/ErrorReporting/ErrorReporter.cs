using System;
using System.Diagnostics;
using System.Linq;
using Environment = System.Environment;
using ILogger = Pro.Common.Logging.ILogger;

namespace Pro.Common.ErrorReporting;

/// <summary>
/// Log error and fatal errors and submit them to the error reporting back-end.
/// </summary>
/// <remarks>Hides the some specifics of the error logging and reporting.</remarks>
public class ErrorReporter : IErrorReporter
{
    private readonly IErrorPublisher _publisher;
    private readonly ILogger _logger;

    /// <summary>
    /// Initializes a new instance of the <see cref="ErrorReporter"/> class.
    /// </summary>
    /// <param name="logger">The logger to use for logging errors.</param>
    /// <param name="publisher">The error publisher to use for submitting errors to the back-end.</param>
    public ErrorReporter(ILogger logger, IErrorPublisher publisher)
    {
        _logger = logger;
        _publisher = publisher;
    }

    /// <summary>
    /// Reports an error containing the detailed <see cref="Exception"/>.
    /// </summary>
    /// <param name="e">The detailed exception</param>
    /// <param name="message">The message to log</param>
    /// <param name="args">The arguments to put into the log</param>
    public void Error(Exception e, string message, params object[] args)
    {
        DoLog(e, message, args, _logger.Error, _publisher.Error);
    }

    /// <summary>
    /// Reports an error containing the current stack trace.
    /// </summary>
    /// <param name="message">The message to log</param>
    /// <param name="args">The arguments to put into the log</param>
    public void Error(string message, params object[] args)
    {
        DoLog(message, args, _logger.Error, _publisher.Error);
    }

    /// <summary>
    /// Reports a fatal error containing the detailed <see cref="Exception"/>.
    /// </summary>
    /// <param name="e">The detailed exception</param>
    /// <param name="message">The message to log</param>
    /// <param name="args">The arguments to put into the log</param>
    public void FatalError(Exception e,string message, params object[] args)
    {
        DoLog(e, message, args, _logger.FatalError, _publisher.FatalError);
    }

    /// <summary>
    /// Reports a fatal error containing the current stack trace.
    /// </summary>
    /// <param name="message">The message to log</param>
    /// <param name="args">The arguments to put into the log</param>
    public void FatalError(string message, params object[] args)
    {
        DoLog(message, args, _logger.FatalError, _publisher.FatalError);
    }

    /// <summary>
    /// Reports an error <see cref="NativeError"/>.
    /// </summary>
    /// <param name="error">The native error to report.</param>
    public void Error(NativeError error)
    {
        // The native frames are joined one per line, after the type, message and file:line header.
        _logger.Error("{0}: {1} at {2}:{3}\n{4}", error.Type, error.Message, error.File, error.Line, string.Join(Environment.NewLine, error.Frames));
        _publisher.Error(error);
    }

    /// <summary>
    /// Reports a fatal error <see cref="NativeError"/>.
    /// </summary>
    /// <param name="error">The native error to report.</param>
    public void FatalError(NativeError error)
    {
        _logger.FatalError("{0}: {1} at {2}:{3}\n{4}", error.Type, error.Message, error.File, error.Line, string.Join(Environment.NewLine, error.Frames));
        _publisher.FatalError(error);
    }

    private static void DoLog(Exception e, string message, object[] args, Action<string, object[]> logMethod, Action<Exception, string> publishError)
    {
        // The placeholder index equals args.Length, so the exception fills the slot just after the
        // caller's arguments. With two args, for example, it becomes {2}.
        string newMessage = $"{message}\nException:\n{{{args.Length}}}";

        // The exception is added only for the log entry; the published message below is formatted
        // from the original args alone.
        logMethod(newMessage, args.Append(e).ToArray());

        if (publishError != null)
        {
            // string.Format throws if the message has a placeholder with no matching argument, and
            // that happens after the log entry is already written.
            publishError(e, string.Format(message, args));
        }
    }

    private static void DoLog(string message, object[] args, Action<string, object[]> logMethod, Action<string>? publishError)
    {
        // A new StackTrace is taken here so the log shows where the report came from, since there
        // is no exception to carry a trace.
        string newMessage = $"{message}\nStackTrace:\n{{{args.Length}}}";

        logMethod(newMessage, args.Append(new StackTrace()).ToArray());

        if (publishError != null)
        {
            publishError(string.Format(message, args));
        }
    }
}
