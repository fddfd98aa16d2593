namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 恶意点击防护 (040): malicious-click prevention.
        /// </summary>
        private static readonly Entry PreventMaliciousClick = Of<Pro.ProPreventMaliciousClick.ProjectMain>(60);
    }
}
