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
    /// Local plan rows of the Shenma account database: grid index, reads and the edits the
    /// screens make.
    /// </summary>
    public partial class BPlan : BShenmaGrid<VPlan, EPlan>
    {
        public static void PlanDelete(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunDelete(AccountKey(key), data, callback);
        }

        public static void PlanEditor(DBKey key, VPlan model, SelectedData data, AsyncCallback callback, params EPlan[] columns)
        {
            RunEdit(AccountKey(key), model, data, callback, columns);
        }

        public static void PlanRestore(DBKey key, SelectedData data, AsyncCallback callback)
        {
            RunRestore(AccountKey(key), data, callback);
        }

        public static void PlanPaste(DBKey key, CopyEditor editor, AsyncCallback callback)
        {
            RunPaste(AccountKey(key), editor, callback);
        }

        public static void PlanWordEdit(DBKey key, WordEditorHelper<EPlan> helper, SelectedData data, AsyncCallback callback)
        {
            RunWordEdit(AccountKey(key), helper, data, callback);
        }

        /// <summary>
        /// Marks the plans of the account whose names repeat.
        /// </summary>
        public static void RepeatValidation(DBKey key)
        {
            Validate(AccountKey(key), null, "Accountuuid", (long)ShenmaEnum.ErrorCode.PlanNameRepeat);
        }
    }
}
