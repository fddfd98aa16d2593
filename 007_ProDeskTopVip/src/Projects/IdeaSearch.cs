namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 创意搜索 (034): the idea search.
        /// </summary>
        private static readonly Entry IdeaSearch = Of<Pro.ProIdeaSearch.ProjectMain>(50);
    }
}
