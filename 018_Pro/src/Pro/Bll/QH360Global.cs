using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Event;

namespace Pro.Bll
{
    /// <summary>
    /// Global state of the 360 account editor: the account-tree order and the system-proxy switch
    /// (set by the options dialog), the database of the account shown and the filters on its grids.
    /// </summary>
    public static class QH360Global
    {
        public static SortType SortType;

        /// <summary>
        /// Requests of the 360 editor go through the system proxy.
        /// </summary>
        public static bool IsSysProxy;

        /// <summary>
        /// Database of the account shown in the editor.
        /// </summary>
        public static DBKey CurrentDBKey;

        public static FilterEventArgs FilterArgs = new FilterEventArgs();
    }
}
