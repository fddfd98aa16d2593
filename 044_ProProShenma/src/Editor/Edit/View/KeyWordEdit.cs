using System;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Model.Shenma;

namespace Pro.ProShenma.Editor.Edit.View
{
    /// <summary>
    /// Editor below the keyword grid: shows the first selected row and saves the changed fields to every selected row.
    /// </summary>
    public class KeyWordEdit : GridEditorBase<VKeyWord>
    {
        public KeyWordEdit() : base("KeyWord|关键词", "Price|出价", "Url|访问URL")
        {
        }

        protected override VKeyWord Reload(string uuid)
        {
            return BKeyWord.GetViewModel(Key, uuid);
        }

        protected override void AfterSave()
        {
            BKeyWord.BindingDataUpdate(Key);
            if (BKeyWord.ProUpdateGridData != null) BKeyWord.ProUpdateGridData();
        }

        protected override void Save(VKeyWord model, SelectedData data, string[] changedColumns, AsyncCallback done)
        {
            BKeyWord.KeywordEditor(Key, model, data, done, Columns<EKeyWord>(changedColumns));
        }
    }
}
