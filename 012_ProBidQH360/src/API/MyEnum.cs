namespace Pro.API.QH360.MyEnum
{
    /// <summary>
    /// Level a report is asked at (its name is sent as the report's level).
    /// </summary>
    public enum Level
    {
        Account,
        Plan
    }

    /// <summary>
    /// The level a report sums at.
    /// </summary>
    public enum ReportLevel
    {
        None = 1,
        Account = 2,
        Plan = 3,
        Group = 4,
        Keyword = 5
    }

    /// <summary>
    /// Devices a report sums over.
    /// </summary>
    public enum ReportDeviceType
    {
        TOTAL,
        COMPUTER,
        MOBILE
    }

    /// <summary>
    /// How an API call ended.
    /// </summary>
    public enum ResultStatus
    {
        正常,
        失败
    }
}
