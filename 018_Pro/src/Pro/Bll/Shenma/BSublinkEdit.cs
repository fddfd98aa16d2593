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
    /// Local sublink rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BSublink : BShenmaGrid<VSublink, ESublink>
    {
        public static void SublinkDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunDelete(AccountKey(key), data, callback);
        }

        public static void SublinkEditor(DBKey key, VSublink model, SelectedData data, AsyncCallback callback, params ESublink[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void SublinkRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        public static void SublinkPaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            RunPaste(AccountKey(key), editor, callback);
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
