/*
 * Maps window head tip types to on/off flags under a version number. A shared static instance
 * starts at version 100, with only TabSetting set to true.
 */
using System.Collections.Generic;
using WindowHeadTipType = Pro.BidShenma.Common.WindowHeadTipType;
using System.Runtime.CompilerServices;

namespace Pro.BidShenma.DBFactory.Model.Config
{
    public class MWindowHeadTip
    {
        public static MWindowHeadTip CurrendWindowHeadTip;

        public Dictionary<WindowHeadTipType, bool> WindowHeadTipDic;

        public long WindowHeadTipsVersion;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MWindowHeadTip()
        {
            this.WindowHeadTipDic = new Dictionary<WindowHeadTipType, bool>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MWindowHeadTip()
        {
            // The object initializer replaces the empty dictionary created by the instance
            // constructor, so that dictionary is discarded.
            MWindowHeadTip.CurrendWindowHeadTip = new MWindowHeadTip
            {
                WindowHeadTipsVersion = 100L,
                WindowHeadTipDic = new Dictionary<WindowHeadTipType, bool>
                {
                    {
                        WindowHeadTipType.TabSetting,
                        true
                    }
                }
            };
        }
    }
}
