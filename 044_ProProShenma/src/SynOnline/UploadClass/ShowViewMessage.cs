using System;
using System.ComponentModel;

namespace Pro.ProShenma.SynOnline.UploadClass
{
    /// <summary>
    /// A line of the upload page: a kind with its count, how many were uploaded and how many
    /// failed, or an error message (IsErrorMessage).
    /// </summary>
    public class ShowViewMessage : INotifyPropertyChanged
    {
        private string message;
        private int showSuccCount;
        private int showFailCount;

        public ShowViewMessage(string message)
        {
            this.message = message;
        }

        public ShowViewMessage(string name, int allCount, int succCount, int failCount)
        {
            Name = name;
            AllCount = allCount;
            showSuccCount = succCount;
            showFailCount = failCount;
            message = name;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public string Name { get; private set; }
        public int AllCount { get; set; }
        public bool IsErrorMessage { get; set; }

        public string Message { get { return message; } set { message = value; Notify("Message"); } }
        public int ShowSuccCount { get { return showSuccCount; } set { showSuccCount = value; Notify("ShowSuccCount"); } }
        public int ShowFailCount { get { return showFailCount; } set { showFailCount = value; Notify("ShowFailCount"); } }

        /// <summary>The line as shown: "关键词：3/5 成功，1 失败", or the error message.</summary>
        public string ShowText
        {
            get
            {
                if (Name == null || IsErrorMessage) return message;
                return string.Format("{0}：{1}/{2} 成功，{3} 失败", Name, showSuccCount, AllCount, showFailCount);
            }
        }

        private void Notify(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null) return;
            handler(this, new PropertyChangedEventArgs(name));
            handler(this, new PropertyChangedEventArgs("ShowText"));
        }
    }
}
