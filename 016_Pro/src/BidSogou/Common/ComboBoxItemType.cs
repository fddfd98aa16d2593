/*
 * Item kinds, with Default first so an unset value reads as Default.
 */
namespace Pro.BidSogou.Common
{
    public enum ComboBoxItemType
    {
        /// <summary>
        /// 默认值
        /// </summary>
        Default,
        CloudBackup,
        CloudReduction,
        MaxPrice,
        MinPrice,
    }
}
