/*
 * Account query levels, from Lite = 0 through Default to FullReport = 2.
 */
namespace Pro.BidQH360.Common
{
    /// <summary>
    /// Account查询命令类型（有轻量级，默认，完整型三种）
    /// </summary>
    public enum SelectCommandType
    {
        Lite = 0,
        Default = 1,
        FullReport = 2
    }
}
