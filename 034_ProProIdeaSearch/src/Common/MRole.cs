/*
 * Holds one static, settable PBaiduManager shared as PBM.
 */
using Pro.Model.Permissions;

namespace Pro.ProIdeaSearch.Common
{
    public class MRole
    {
        public static PBaiduManager PBM { get; set; }
    }
}
