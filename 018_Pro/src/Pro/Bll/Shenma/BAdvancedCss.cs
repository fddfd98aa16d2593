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
    /// Local advancedcss rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BAdvancedCss : BShenmaGrid<VAdvancedCss, EAdvancedCss>
    {
        public static void AdvancedCssDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunDelete(AccountKey(key), data, callback);
        }

        public static void AdvancedCssEditor(DBKey key, VAdvancedCss model, SelectedData data, AsyncCallback callback, params EAdvancedCss[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void AdvancedCssRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        public static void AdvancedCssPaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            RunPaste(AccountKey(key), editor, callback);
        }

        public static void AdvancedCssWordEdit(DBKey key, WordEditorHelper<EAdvancedCss> helper, SelectedData data, AsyncCallback callback)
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
