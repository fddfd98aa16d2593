/*
 * Row model for the plan grid; each property setter raises a change notification so bound cells
 * refresh.
 */
using Jw.Control;

namespace Pro.BidShenma.Client.Controls.Download;

public class DownloadViewModel : JwDataGridItem
{
    private long id;
    private int platform;
    private string name;
    private string _VOnlineStatus;
    private bool pause;
    private string _VPlatform;

    public bool Pause
    {
        get => pause;
        set
        {
            pause = value;
            NotifyPropertyChanged(nameof(Pause));
        }
    }

    public bool RowIsEnabled { get; set; }

    public long ID
    {
        get => id;
        set
        {
            id = value;
            NotifyPropertyChanged(nameof(ID));
        }
    }

    public int Platform
    {
        get => platform;
        set
        {
            platform = value;
            NotifyPropertyChanged(nameof(Platform));
        }
    }

    public string Name
    {
        get => name;
        set
        {
            name = value;
            NotifyPropertyChanged(nameof(Name));
        }
    }

    public string VOnlineStatus
    {
        get => _VOnlineStatus;
        set
        {
            _VOnlineStatus = value;
            NotifyPropertyChanged(nameof(VOnlineStatus));
        }
    }

    public string VPlatform
    {
        get => _VPlatform;
        set
        {
            _VPlatform = value;
            NotifyPropertyChanged(nameof(VPlatform));
        }
    }

    /// <summary>
    /// Copies ID, Name, VOnlineStatus, VPlatform and Pause; a null source changes nothing.
    /// </summary>
    public void Copy(DownloadViewModel aSource)
    {
        if (aSource != null)
        {
            ID = aSource.ID;
            Name = aSource.Name;
            VOnlineStatus = aSource.VOnlineStatus;
            VPlatform = aSource.VPlatform;
            Pause = aSource.Pause;
        }
    }

    /// <summary>
    /// Concatenates platform and id as text, so platform 2 and id 57 give "257".
    /// </summary>
    public override string GetKey()
    {
        return platform + id.ToString();
    }
}
