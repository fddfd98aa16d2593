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

        /// <summary>
        /// Values handed to the editor by a routed event (e.g. the account to show in the tree,
        /// OperationType.LocationTree), read when the editor is next shown.
        /// </summary>
        public static RoutedArgsBag RoutedArgs = new RoutedArgsBag();
    }

    /// <summary>
    /// Values of routed events by operation; Get hands a value over once.
    /// </summary>
    public class RoutedArgsBag
    {
        private readonly Dictionary<Pro.RoutedProtocol.OperationType, object> values = new Dictionary<Pro.RoutedProtocol.OperationType, object>();

        public void Set(Pro.RoutedProtocol.OperationType operation, object value)
        {
            lock (values) values[operation] = value;
        }

        public object Get(Pro.RoutedProtocol.OperationType operation)
        {
            lock (values)
            {
                object value;
                if (!values.TryGetValue(operation, out value)) return null;
                values.Remove(operation);
                return value;
            }
        }
    }
}
