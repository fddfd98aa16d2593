using System;


namespace Pro.Model.Enum
{
    /// <summary>
    /// Turns an item kind plus its raw status number into a combined online status.
    /// </summary>
    public class ShenmaEnumConvert
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static ShenmaEnum.OnlineStatus ConvertStatusToOnlineStatus(ShenmaEnumConvert.OnlineType type, int status)
        {
            // The status code is added to the kind's base value, so each kind owns a band of ten
            // in OnlineStatus. A Group (10) with status 2 gives 12, Shenma_Group_Effective, and a
            // KeyWord (20) with status 7 gives 27, Shenma_KeyWord_Effective. The cast does not
            // check its result, so a status with no named member, or one of ten or more that runs
            // into the next band, yields an unnamed or wrong OnlineStatus value.
            return (ShenmaEnum.OnlineStatus)((int)type + status);
        }

        /// <summary>
        /// Each value is the base of one band in ShenmaEnum.OnlineStatus, and
        /// ConvertStatusToOnlineStatus adds a raw status to it. A new kind needs a base that is a
        /// multiple of ten with matching OnlineStatus members. No kind here maps to the bands from
        /// 90 upward.
        /// </summary>
        public enum OnlineType
        {
            /// <summary>
            /// 推广计划
            /// </summary>
            Plan = 0,
            /// <summary>
            /// 推广组
            /// </summary>
            Group = 10,
            /// <summary>
            /// 关键词
            /// </summary>
            KeyWord = 20,
            /// <summary>
            /// 推广创意
            /// </summary>
            Idea = 30,
            /// <summary>
            /// 子链
            /// </summary>
            Sublink = 40,
            /// <summary>
            /// 电话
            /// </summary>
            Phone = 50,
            /// <summary>
            /// App
            /// </summary>
            App = 60,
            /// <summary>
            /// 高级App
            /// </summary>
            AdvancedAPP = 70,
            /// <summary>
            /// 高级Css
            /// </summary>
            AdvancedCss = 80,
            Keyword = KeyWord,
            PC = KeyWord,
            Online = KeyWord
        }
    }
}
