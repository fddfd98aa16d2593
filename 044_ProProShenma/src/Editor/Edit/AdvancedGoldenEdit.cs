using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Edit.View;

namespace Pro.ProShenma.Editor.Edit
{
    /// <summary>
    /// Editor below the slide creative grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class AdvancedGoldenEdit : GridEditorBase<VAdvancedGolden>
    {
        public AdvancedGoldenEdit() : base("Title|标题", "Description|描述")
        {
        }

        protected override VAdvancedGolden Reload(string uuid)
        {
            return BAdvancedGolden.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BAdvancedGolden.BindingDataUpdate(Key);
            if (BAdvancedGolden.ProUpdateGridData != null) BAdvancedGolden.ProUpdateGridData();
        }

        protected override void Save(VAdvancedGolden model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BAdvancedGolden.AdvancedGoldenEditor(Key, model, data, done, Columns<EAdvancedGolden>(changedColumns));
        }
    }
}
