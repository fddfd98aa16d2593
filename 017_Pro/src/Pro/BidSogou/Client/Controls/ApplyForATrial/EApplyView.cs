namespace Pro.BidSogou.Client.Controls.ApplyForATrial
{
    /// <summary>
    /// 申请试用控件的界面类型
    /// </summary>
    public enum EApplyView
    {
        ApplyMain,

        ApplyPage,

        ApplySuccess
    }
}
