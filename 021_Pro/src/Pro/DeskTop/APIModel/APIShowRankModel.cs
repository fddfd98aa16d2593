
/*
 * Holds a single flag, IsRank, which stays false until assigned.
 */
namespace Pro.DeskTop.APIModel
{
    public class APIShowRankModel
    {
        /// <summary>
        /// API 排名对比
        /// </summary>
        public bool IsRank { get; set; }

        public APIShowRankModel()
        {
        }
    }
}
