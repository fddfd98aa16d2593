/*
 * Carries a versioned list of function points and keeps a shared process-wide instance in a static
 * field. The static constructor fills that instance with version 300 and a single MinPrice entry
 * marked as shown.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using FuncType = Pro.BidShenma.Common.FuncType;

namespace Pro.BidShenma.DBFactory.Model.Config
{
    public class MNewFuncPoint
    {
        public static MNewFuncPoint CurrentNewFuncPoint;

        public List<FuncPoint> FuncPoints;

        public long FuncPointsVersion;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Copy(MNewFuncPoint mfunc)
        {
            // Shares the source list rather than cloning it, so later edits through either object
            // show up in both. A null argument throws here.
            this.FuncPoints = mfunc.FuncPoints;
            this.FuncPointsVersion = mfunc.FuncPointsVersion;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MNewFuncPoint()
        {
            this.FuncPoints = new List<FuncPoint>();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MNewFuncPoint()
        {
            MNewFuncPoint.CurrentNewFuncPoint = new MNewFuncPoint
            {
                FuncPointsVersion = 300L,
                FuncPoints = new List<FuncPoint>
                {
                    new FuncPoint
                    {
                        FuncType = FuncType.MinPrice,
                        IsShow = true
                    }
                }
            };
        }
    }
}
