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
    /// Local idea rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BIdea : BShenmaGrid<VIdea, EIdea>
    {
        public static void IdeaDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunDelete(AccountKey(key), data, callback);
        }

        public static void IdeaEditor(DBKey key, VIdea model, SelectedData data, AsyncCallback callback, params EIdea[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void IdeaRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        public static void IdeaPaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            RunPaste(AccountKey(key), editor, callback);
        }

        public static void IdeaWordEdit(DBKey key, WordEditorHelper<EIdea> helper, SelectedData data, AsyncCallback callback)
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
