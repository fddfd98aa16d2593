using Pro.Model.General;

namespace Pro.ProjectInterfaces.Model
{
    /// <summary>
    /// The bindable model of a project's page; Owner is the page (or window) it serves.
    /// </summary>
    public class OwnerNotifyModel : GeneralNotifyModel
    {
        public object Owner { get; set; }
    }
}
