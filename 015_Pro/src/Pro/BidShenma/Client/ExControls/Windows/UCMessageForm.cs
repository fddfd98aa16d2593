namespace Pro.BidShenma.Client.ExControls.Windows
{
    /// <summary>
    /// 消息框的按钮与结果（MessageDialog.Show(text, buttons) 用）。
    /// </summary>
    public static class UCMessageForm
    {
        /// <summary>消息框显示的按钮。</summary>
        public enum EMessageButtons
        {
            确定 = 0,
            确定取消 = 1
        }

        /// <summary>用户的选择：确定为 Yes，取消或关闭为 No。</summary>
        public enum EDialogResult
        {
            No = 0,
            Yes = 1
        }
    }
}
