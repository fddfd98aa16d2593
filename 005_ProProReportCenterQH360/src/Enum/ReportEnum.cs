using Pro.Common;

namespace Pro.ProReportCenterQH360.Enum
{
    /// <summary>
    /// 报告种类：数据报告或地域报告
    /// </summary>
    public enum ReportEnum
    {
        [AttachBinderData("数据报告")]
        DataReport = 0,
        [AttachBinderData("地域报告")]
        RegionReport = 1
    }

    /// <summary>
    /// 报告的层级（界面上选的搜索层级）
    /// </summary>
    public enum RItemType
    {
        Account, Plan, Group, Keyword, Idea, Sublink, SearchWord
    }

    /// <summary>
    /// 分析报告的模版（ReportTemplate 文件夹下同名的 .xlsx）
    /// </summary>
    public enum ReportTemplateType
    {
        Month
    }
}
