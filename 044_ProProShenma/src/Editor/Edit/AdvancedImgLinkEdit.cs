using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Edit.View;

namespace Pro.ProShenma.Editor.Edit
{
    /// <summary>
    /// Editor below the picture link creative grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class AdvancedImgLinkEdit : GridEditorBase<VAdvancedImgLink>
    {
        public AdvancedImgLinkEdit() : base("Title|标题", "Description|描述")
        {
        }

        protected override VAdvancedImgLink Reload(string uuid)
        {
            return BAdvancedImgLink.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BAdvancedImgLink.BindingDataUpdate(Key);
            if (BAdvancedImgLink.ProUpdateGridData != null) BAdvancedImgLink.ProUpdateGridData();
        }

        protected override void Save(VAdvancedImgLink model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BAdvancedImgLink.AdvancedImgLinkEditor(Key, model, data, done, Columns<EAdvancedImgLink>(changedColumns));
        }
    }
}
