using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the app grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class APPEdit : GridEditorBase<VAPP>
    {
        public APPEdit() : base("APPName|APP名称")
        {
        }

        protected override VAPP Reload(string uuid)
        {
            return BAPP.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BAPP.BindingDataUpdate(Key);
            if (BAPP.ProUpdateGridData != null) BAPP.ProUpdateGridData();
        }

        protected override void Save(VAPP model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BAPP.APPEditor(Key, model, data, done, Columns<EAPP>(changedColumns));
        }
    }
}
