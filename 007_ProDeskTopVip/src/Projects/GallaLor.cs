namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 账户体检 (003): the account health check.
        /// </summary>
        private static readonly Entry GallaLor = Of<Pro.GallaLor.ProjectMain>(10);
    }
}
