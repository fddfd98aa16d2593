namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 360报告中心 (005): the 360 report centre.
        /// </summary>
        private static readonly Entry ReportCenterQH360 = Of<Pro.ProReportCenterQH360.ProjectMain>(40);
    }
}
