using System;
using System.Collections.Generic;
using System.Linq;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    /// <summary>
    /// Local phone rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BPhone : BShenmaGrid<VPhone, EPhone>
    {
        public static void PhoneDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunDelete(AccountKey(key), data, callback);
        }

        public static void PhoneEditor(DBKey key, VPhone model, SelectedData data, AsyncCallback callback, params EPhone[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void PhoneRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        public static void PhonePaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            RunPaste(AccountKey(key), editor, callback);
        }

        public static void PhoneWordEdit(DBKey key, WordEditorHelper<EPhone> helper, SelectedData data, AsyncCallback callback)
        {
            RunWordEdit(AccountKey(key), helper, data, callback);
        }

        /// <summary>
        /// Marks the rows of the parents that repeat another row of the same parent.
        /// </summary>
        public static void RepeatValidation(DBKey key, List<string> parents)
        {
            Validate(AccountKey(key), parents, "Groupuuid", (long)ShenmaEnum.ErrorCode.IdeaNameRepeat);
        }

        /// <summary>
        /// Checks the number of rows of each parent against the platform's limit for one parent.
        /// </summary>
        public static void CountValidation(DBKey key, List<string> parents)
        {
            ValidateCount(AccountKey(key), parents, "Groupuuid");
        }
    }
}
