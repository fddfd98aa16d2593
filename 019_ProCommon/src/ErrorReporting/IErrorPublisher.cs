namespace Pro.Common.ErrorReporting;

/// <summary>
/// Reports errors as either handled or fatal (unhandled) exceptions.
/// </summary>
public interface IErrorPublisher
{
    /// <summary>
    /// Publishes the error as a 'handled exception'.
    /// </summary>
    /// <see cref="https://stackify.com/handled-vs-unhandled-exceptions">Provides distinction on 'handled' vs 'unhandled' exceptions.</see>
    void Error(Exception exception, string message);

    /// <summary>
    /// Publishes the error as a 'handled exception'. This is similar to <see cref="Error(System.Exception,string)" />, but with
    /// additional data to report.
    /// </summary>
    /// <param name="exception"> The exception that was thrown. </param>
    /// <param name="properties">Optional, additional data to report with the error message.</param>
    /// <see cref="https://stackify.com/handled-vs-unhandled-exceptions">Provides distinction on 'handled' vs 'unhandled' exceptions.</see>
    /// <param name="message">The message to report.</param>
    void Error(Exception exception, string message, params (string key, string value)[] properties);

    /// <summary>
    /// Publishes the error as a 'handled exception'.
    /// </summary>
    /// <param name="error">Provides the error and context in a structured way, including the option to control messaging to users.</param>
    /// <see cref="https://stackify.com/handled-vs-unhandled-exceptions">Provides distinction on 'handled' vs 'unhandled' exceptions.</see>
    void Error(NativeError error);

    /// <summary>
    /// Publishes the error as an 'unhandled exception' signifying the crash of the application due to the fatal exception.
    /// </summary>
    /// <see cref="https://stackify.com/handled-vs-unhandled-exceptions">Provides distinction on 'handled' vs 'unhandled' exceptions.</see>
    void FatalError(NativeError error);

    /// <summary>
    /// Publishes a handled error that has only a message and no exception.
    /// </summary>
    void Error(string message);

    /// <summary>
    /// Publishes the error as an 'unhandled exception' signifying the crash of the application due to the fatal exception.
    /// </summary>
    /// <see cref="https://stackify.com/handled-vs-unhandled-exceptions">Provides distinction on 'handled' vs 'unhandled' exceptions.</see>
    void FatalError(Exception exception, string message);

    /// <summary>
    /// Publishes the error as an 'unhandled exception' signifying the crash of the application due to the fatal exception.
    /// </summary>
    /// <see cref="https://stackify.com/handled-vs-unhandled-exceptions">Provides distinction on 'handled' vs 'unhandled' exceptions.</see>
    void FatalError(string message);
}
