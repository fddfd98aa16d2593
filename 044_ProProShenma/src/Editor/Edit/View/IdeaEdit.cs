using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the idea grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class IdeaEdit : GridEditorBase<VIdea>
    {
        public IdeaEdit() : base("Title|标题", "Description1|描述", "VisitUrl|访问URL", "ShowUrl|显示URL")
        {
        }

        protected override VIdea Reload(string uuid)
        {
            return BIdea.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BIdea.BindingDataUpdate(Key);
            if (BIdea.ProUpdateGridData != null) BIdea.ProUpdateGridData();
        }

        protected override void Save(VIdea model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BIdea.IdeaEditor(Key, model, data, done, Columns<EIdea>(changedColumns));
        }
    }
}
