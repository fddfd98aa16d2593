namespace Pro.BidShenma.Client.ExControls.UserControls.Filter
{
    /// <summary>
    /// 筛选项类型
    /// </summary>
    public enum FilterEnum
    {
        /// <summary>
        /// 数字筛选备选项
        /// </summary>
        DigitFilter, //数字筛选条件

        /// <summary>
        /// 枚举项备选项
        /// </summary>
        EnumFilter, //枚举类型筛选项

        /// <summary>
        /// 枚举数字备选项
        /// </summary>
        EnumDigitFilter, //筛选值是枚举数字类型筛选项

        /// <summary>
        /// 枚举数字等于或者小于枚举数字备选项
        /// </summary>
        EnumDigitFilterEx, //筛选值是枚举数字类型筛选项

        /// <summary>
        /// 文本筛选备选项
        /// </summary>
        TextFilter, //文本类型筛选项

        /// <summary>
        /// 两种状态备选项
        /// </summary>
        RadioFilter, //是，否类型筛选项

        /// <summary>
        /// 日期筛选
        /// </summary>
        DateFilter, //日期类型筛选

        /// <summary>
        /// 质量度筛选
        /// </summary>
        QualityFilter, //质量度筛选

        /// <summary>
        /// 提示筛选
        /// </summary>
        TipFilter, //提示筛选

        /// <summary>
        /// 标签设置备选项
        /// </summary>
        TabsFilter, //标签设置

        /// <summary>
        /// 地域选择
        /// </summary>
        RegionFilter, //地域类型筛选
    }
}
