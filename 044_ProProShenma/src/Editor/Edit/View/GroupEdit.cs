using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the group grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class GroupEdit : GridEditorBase<VGroup>
    {
        public GroupEdit() : base("GroupName|单元名称", "Price|出价")
        {
        }

        protected override VGroup Reload(string uuid)
        {
            return BGroup.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BGroup.BindingDataUpdate(Key);
            if (BGroup.ProUpdateGridData != null) BGroup.ProUpdateGridData();
        }

        protected override void Save(VGroup model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BGroup.GroupEditor(Key, model, data, done, Columns<EGroup>(changedColumns));
        }
    }
}
