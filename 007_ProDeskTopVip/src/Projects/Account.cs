namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 我的账号 (007): the account manager, user information and security centre.
        /// </summary>
        private static readonly Entry Account = Of<ProjectMainAccount>(70);
    }
}
