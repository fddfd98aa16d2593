using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Pro.Bll;
using Pro.Bll.Shenma;
using Pro.Model;
using Pro.Common;
using Pro.Model.Shenma;
using Pro.ProShenma.Editor.Advanced.View;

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

        /// <summary>
        /// 否定关键词 of the selected groups: the editor opens on the shown group's words, and OK
        /// writes its words (JSON lists, as a download writes them) to every selected group.
        /// </summary>
        public void EditNegativeWords()
        {
            if (Model == null) return;
            NegativeKeywordEditor editor = new NegativeKeywordEditor(Words(Model.NegativeWords), Words(Model.ExactNegativeWords), false) { Owner = Window.GetWindow(this) };
            if (editor.ShowDialog() != true) return;
            SaveFields(new[] { "NegativeWords", "ExactNegativeWords" }, MyJson.SerializeObject(editor.NegativeKeyWord), MyJson.SerializeObject(editor.ExactNegativeKeyWord));
        }

        private static List<string> Words(string text)
        {
            text = (text ?? "").Trim();
            return text.StartsWith("[") ? MyJson.Deserialize<List<string>>(text) : text.Split(new[] { ',', '，', '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).ToList();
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
