namespace Pro.BidShenma.Client.Controls.ApplyForATrial
{
    /// <summary>
    /// 平台枚举
    /// </summary>
    public enum TerrEnum
    {
        /// <summary>
        /// Values are numbered explicitly so stored numbers keep their meaning.
        /// </summary>
        BaiDu = 0,//百度
        DianJing = 1,//点睛
        ShenMa = 2,//神马
        SouGou = 3,//搜狗
        /// <summary>
        /// None comes last, so it is not the default zero value.
        /// </summary>
        None = 4,//默认

    }

    /// <summary>
    /// 开通申请页面类型
    /// </summary>
    public enum EApplyView
    {
        ApplyMain,
        ApplyPage,
        ApplySuccess
    }
}
