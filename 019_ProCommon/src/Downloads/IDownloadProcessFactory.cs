namespace Pro.Common.Downloads;

/// <summary>
/// Creates download processes, with speed reporting on unless the caller passes false.
/// </summary>
public interface IDownloadProcessFactory
{
    IDownloadProcess Create(bool enableSpeedReporting = true);
}
