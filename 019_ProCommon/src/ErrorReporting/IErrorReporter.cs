namespace Pro.Common.ErrorReporting;

/// <summary>
/// Logs errors and fatal errors and hands them on to an <see cref="IErrorPublisher"/>.
/// </summary>
public interface IErrorReporter
{
    void Error(Exception e, string message, params object[] args);

    void Error(string message, params object[] args);

    void FatalError(Exception e, string message, params object[] args);

    void FatalError(string message, params object[] args);

    void Error(NativeError error);

    void FatalError(NativeError error);
}
