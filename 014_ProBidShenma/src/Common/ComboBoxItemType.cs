/*
 * Kinds of combo-box item, from Default at 0 to MinPrice at 4.
 */
namespace Pro.BidShenma.Common
{
    public enum ComboBoxItemType
    {
        Default,
        CloudBackup,
        CloudReduction,
        MaxPrice,
        MinPrice
    }
}
