namespace Pro.DeskTopVip.AccountControl.Model
{
    /// <summary>
    /// 账户项目模型状态: what the account's badge asks of the user.
    /// </summary>
    public enum MAccountItemState
    {
        /// <summary>
        /// Nothing to do; the badge is hidden.
        /// </summary>
        Default,
        /// <summary>
        /// The account must be bound again.
        /// </summary>
        ReBinding,
        /// <summary>
        /// The account must sign in again.
        /// </summary>
        ReLogon,
        /// <summary>
        /// The account's quota is running low.
        /// </summary>
        AddQuotas
    }
}
