using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the product grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class AdvancedProductEdit : GridEditorBase<VProducts>
    {
        public AdvancedProductEdit() : base("Content|内容")
        {
        }

        protected override VProducts Reload(string uuid)
        {
            return BProducts.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BProducts.BindingDataUpdate(Key);
            if (BProducts.ProUpdateGridData != null) BProducts.ProUpdateGridData();
        }

        protected override void Save(VProducts model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BProducts.ProductsEditor(Key, model, data, done, Columns<EProducts>(changedColumns));
        }
    }
}
