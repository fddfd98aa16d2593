namespace Pro.BidBaidu.Client.BidKeyword.Editor
{
    /// <summary>
    /// 账户list控件
    /// </summary>
    /// <param name="sernder"></param>
    /// <param name="args"></param>
    public delegate void AccountEventHandler(object sernder, AccountEventArgs args);
}
