namespace Pro.BidQH360.Common
{
    public enum ComboBoxItemType
    {
        /// <summary>
        /// Default is zero; later members take consecutive numbers by position.
        /// </summary>
        Default = 0,
        CloudBackup,
        CloudReduction,

        /// <summary>
        /// 最高限价
        /// </summary>
        MaxPrice,

        /// <summary>
        /// 最低限价
        /// </summary>
        MinPrice
    }
}
