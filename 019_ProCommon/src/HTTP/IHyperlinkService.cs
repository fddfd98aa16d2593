namespace Pro.Common.HTTP;

/// <summary>
/// Opens web links for the user.
/// </summary>
public interface IHyperlinkService
{
    /// <summary>
    /// Open a hyperlink using a copy of the default environment.
    /// </summary>
    void Open(Uri link);

    /// <summary>
    /// Opens a link through a local handler.
    /// </summary>
    void OpenLocal(Uri link);
}
