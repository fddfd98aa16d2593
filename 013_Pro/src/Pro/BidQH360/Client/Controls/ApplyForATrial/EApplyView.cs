/*
 * The three views of the trial-application control, implicitly numbered 0 to 2.
 */
namespace Pro.BidQH360.Client.Controls.ApplyForATrial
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
