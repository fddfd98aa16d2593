namespace Pro.DeskTopVip
{
    public static partial class ProjectRegistry
    {
        /// <summary>
        /// 神马推广 (044): the Shenma account editor.
        /// </summary>
        private static readonly Entry Shenma = Of<Pro.ProShenma.ProjectMain>(22);
    }
}
