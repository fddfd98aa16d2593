using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Edit.View;

namespace Pro.ProShenma.Editor.Edit
{
    /// <summary>
    /// Editor below the picture-text creative grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class AdvancedCssEdit : GridEditorBase<VAdvancedCss>
    {
        public AdvancedCssEdit() : base("Title|标题", "Description1|描述一", "Description2|描述二")
        {
        }

        protected override VAdvancedCss Reload(string uuid)
        {
            return BAdvancedCss.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BAdvancedCss.BindingDataUpdate(Key);
            if (BAdvancedCss.ProUpdateGridData != null) BAdvancedCss.ProUpdateGridData();
        }

        protected override void Save(VAdvancedCss model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BAdvancedCss.AdvancedCssEditor(Key, model, data, done, Columns<EAdvancedCss>(changedColumns));
        }
    }
}
