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
    /// Local keyword rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BKeyWord : BShenmaGrid<VKeyWord, EKeyWord>
    {
        public static void KeywordDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunDelete(AccountKey(key), data, callback);
        }

        public static void KeywordEditor(DBKey key, VKeyWord model, SelectedData data, AsyncCallback callback, params EKeyWord[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void KeywordRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        public static void KeyWordPaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            RunPaste(AccountKey(key), editor, callback);
        }

        public static void KeyWordWordEdit(DBKey key, WordEditorHelper<EKeyWord> helper, SelectedData data, AsyncCallback callback)
        {
            RunWordEdit(AccountKey(key), helper, data, callback);
        }

        /// <summary>
        /// Marks the rows of the parents that repeat another row of the same parent.
        /// </summary>
        public static void RepeatValidation(DBKey key, List<string> parents)
        {
            Validate(AccountKey(key), parents, "Groupuuid", (long)ShenmaEnum.ErrorCode.KeywordNameRepeat);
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
