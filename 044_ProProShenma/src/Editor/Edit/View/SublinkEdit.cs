using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the sublink grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class SublinkEdit : GridEditorBase<VSublink>
    {
        public SublinkEdit() : base("Description1|子链一名称", "DescriptionUrl1|子链一URL", "Description2|子链二名称", "DescriptionUrl2|子链二URL", "Description3|子链三名称", "DescriptionUrl3|子链三URL", "Description4|子链四名称", "DescriptionUrl4|子链四URL")
        {
        }

        protected override VSublink Reload(string uuid)
        {
            return BSublink.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BSublink.BindingDataUpdate(Key);
            if (BSublink.ProUpdateGridData != null) BSublink.ProUpdateGridData();
        }

        protected override void Save(VSublink model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BSublink.SublinkEditor(Key, model, data, done, Columns<ESublink>(changedColumns));
        }
    }
}
