using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the account grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class AccountEdit : GridEditorBase<VAccount>
    {
        public AccountEdit() : base("Budget|预算")
        {
        }

        protected override VAccount Reload(string uuid)
        {
            return BAccount.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BAccount.BindingDataUpdate(Key);
            if (BAccount.ProUpdateGridData != null) BAccount.ProUpdateGridData();
        }

        protected override void Save(VAccount model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BAccount.AccountEditor(Key, model, data, done, Columns<EAccount>(changedColumns));
        }

        /// <summary>Shows the current account.</summary>
        public override void RefreshData()
        {
            VAccount account = ShenmaGlobal.CurrentAccount;
            if (account == null) { ClearData(); return; }
            LoadData(new[] { account.Accountuuid }, Reload(account.Accountuuid) ?? account, null);
        }
    }
}
