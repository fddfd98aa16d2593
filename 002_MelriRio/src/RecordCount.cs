using System.Windows;
using System.Windows.Controls;

namespace MelriRio
{
    /// <summary>
    /// Shows how many rows of a list are selected out of how many: selected, separator, total.
    /// </summary>
    public class RecordCount : ContentControl
    {
        private readonly TextBlock text = new TextBlock { VerticalAlignment = VerticalAlignment.Center };
        private string selectedCountTextStr = "0";
        private string recordLabelStr = "/";
        private string recordCountTextStr = "0";

        public RecordCount()
        {
            Content = text;
            Show();
        }

        public string SelectedCountTextStr
        {
            get { return selectedCountTextStr; }
            set { selectedCountTextStr = value; Show(); }
        }

        public string RecordLabelStr
        {
            get { return recordLabelStr; }
            set { recordLabelStr = value; Show(); }
        }

        public string RecordCountTextStr
        {
            get { return recordCountTextStr; }
            set { recordCountTextStr = value; Show(); }
        }

        private void Show()
        {
            text.Text = "已选择 " + selectedCountTextStr + recordLabelStr + recordCountTextStr;
        }
    }
}
