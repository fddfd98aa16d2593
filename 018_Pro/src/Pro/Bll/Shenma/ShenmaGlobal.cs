using System.Collections.Generic;
using Pro.Model;
using Pro.Model.Event;
using Pro.Model.Shenma;
using Pro.ProjectInterfaces;

namespace Pro.Bll
{
    /// <summary>
    /// State of the Shenma account editor shared by its screens: the account being edited and its
    /// database, the signed-in accounts, the filters and the clipboard.
    /// </summary>
    public static class ShenmaGlobal
    {
        /// <summary>
        /// Database of the account shown in the editor.
        /// </summary>
        public static DBKey CurrentDBKey;

        public static ISettingItem CurrentUser;

        /// <summary>
        /// The local row of CurrentUser's account.
        /// </summary>
        public static VAccount CurrentAccount;

        public static List<ISettingItem> CurrentUserList = new List<ISettingItem>();

        public static FilterEventArgs FilterArgs = new FilterEventArgs();

        public static CopyEditor ProCopyEditor = new CopyEditor();
    }
}
