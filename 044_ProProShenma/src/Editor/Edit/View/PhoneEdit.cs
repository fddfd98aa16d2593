using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the phone grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class PhoneEdit : GridEditorBase<VPhone>
    {
        public PhoneEdit() : base("PhoneNum|电话号码")
        {
        }

        protected override VPhone Reload(string uuid)
        {
            return BPhone.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BPhone.BindingDataUpdate(Key);
            if (BPhone.ProUpdateGridData != null) BPhone.ProUpdateGridData();
        }

        protected override void Save(VPhone model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BPhone.PhoneEditor(Key, model, data, done, Columns<EPhone>(changedColumns));
        }
    }
}
