using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Edit.View;

namespace Pro.ProShenma.Editor.Edit
{
    /// <summary>
    /// Editor below the app download creative grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class AdvancedAPPEdit : GridEditorBase<VAdvancedAPP>
    {
        public AdvancedAPPEdit() : base("APPName|APP名称", "Title|标题", "Description|描述")
        {
        }

        protected override VAdvancedAPP Reload(string uuid)
        {
            return BAdvancedAPP.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BAdvancedAPP.BindingDataUpdate(Key);
            if (BAdvancedAPP.ProUpdateGridData != null) BAdvancedAPP.ProUpdateGridData();
        }

        protected override void Save(VAdvancedAPP model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BAdvancedAPP.AdvancedAPPEditor(Key, model, data, done, Columns<EAdvancedAPP>(changedColumns));
        }
    }
}
