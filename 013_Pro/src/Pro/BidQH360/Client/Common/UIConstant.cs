namespace Pro.BidQH360.Client.Common
{
    /// <summary>
    /// 界面上数字的显示格式。
    /// </summary>
    public static class UIConstant
    {
        /// <summary>两位小数（金额）。</summary>
        public const string ToStringDoublePoints2 = "0.00";
    }
}
