/*
 * Numbered codes for message placement and message state; placement values fall in two blocks, 1–3
 * and 11–14, one per region.
 */
namespace Pro.DeskTopVip
{
    public class MyEnum
    {
        public enum EMesPosition
        {
            /// <summary>
            /// Zero, the default of an unset field, means no position.
            /// </summary>
            None = 0,
            #region 会员客户端
            ProAdTop = 1,
            ProAdBottom = 2,
            ProAdContent = 3,
            #endregion
            #region 奇虎360推广平台
            QH360AdTop = 11,
            QH360AdBottom = 12,
            QH360AdContent = 13,
            Qh360AdUpdate = 14
            #endregion
        }

        public enum EMesState 
        {
            None = 0,
            Active = 1,
            Stop = 2,
            Delete = 3
        }
    }
}
