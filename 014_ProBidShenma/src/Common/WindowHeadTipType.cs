namespace Pro.BidShenma.Common
{
    public enum WindowHeadTipType
    {
        TabSetting
    }
}
