/*
 * Tracks which window-header tips to show, keyed by tip type, together with a version number. A
 * new instance has an empty dictionary and version 0. The static constructor runs once before the
 * type is first used and builds the shared CurrendWindowHeadTip with version 100 and a single
 * entry enabling TabSetting.
 */
using Pro.BidQH360.Common;
using System.Collections.Generic;

namespace Pro.BidQH360.DBFactory.Model.Config
{
    /// <summary>
    /// 窗口顶部提示
    /// </summary>
    public class MWindowHeadTip
    {


        /// <summary>
        ///提示字典
        /// </summary>
        public Dictionary<WindowHeadTipType, bool> WindowHeadTipDic;
        /// <summary>
        /// 版本号
        /// </summary>
        public long WindowHeadTipsVersion;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MWindowHeadTip()
        {
            // Starts empty, so looking up a key that was never added through the indexer throws
            // rather than returning false.
            WindowHeadTipDic = new Dictionary<WindowHeadTipType, bool>( );
        }

        /// <summary>
        /// 当前用户的窗口顶部提示
        /// </summary>
        public static MWindowHeadTip CurrendWindowHeadTip;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static MWindowHeadTip()
        {
            CurrendWindowHeadTip = new MWindowHeadTip();
            CurrendWindowHeadTip.WindowHeadTipsVersion = 100;

            // This replaces the empty dictionary created by the instance constructor, leaving
            // TabSetting as the only key.
            CurrendWindowHeadTip.WindowHeadTipDic = new Dictionary<WindowHeadTipType, bool>
            {
                { WindowHeadTipType.TabSetting, true}
            };
        }

    }
}
