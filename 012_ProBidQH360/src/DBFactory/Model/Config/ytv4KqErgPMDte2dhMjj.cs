/*
 * Holds a versioned list of new-feature markers, each pairing a FuncType with a show flag.
 * CurrentNewFuncPoint is built once by the static constructor with version 300 and a single
 * visible MinPrice entry. Copy moves both values from another instance into this one.
 */
using Pro.BidQH360.Common;
using System.Collections.Generic;

namespace Pro.BidQH360.DBFactory.Model.Config
{
    /// <summary>
    /// 新功能提示
    /// </summary>
    public class MNewFuncPoint
    {

        public List<FuncPoint> FuncPoints;
       

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Copy(MNewFuncPoint mfunc)
        {
            // This copies the list reference, not its items, so both instances share the same list
            // afterwards. A null argument throws NullReferenceException.
            this.FuncPoints = mfunc.FuncPoints;
            this.FuncPointsVersion = mfunc.FuncPointsVersion;
        }

        /// <summary>
        /// 当前用户的新功能提示
        /// </summary>
        public static MNewFuncPoint CurrentNewFuncPoint;

        /// <summary>
        /// 版本号
        /// </summary>
        public long FuncPointsVersion;

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public MNewFuncPoint()
        {
            // Ensures FuncPoints is never null on a new instance, while FuncPointsVersion stays at
            // its default of 0.
            FuncPoints = new List<FuncPoint>();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static MNewFuncPoint()
        {
            // The object initializer runs after the instance constructor, so its list replaces the
            // empty one created there.
            CurrentNewFuncPoint = new MNewFuncPoint()
            {
                FuncPointsVersion = 300,
                FuncPoints = new List<FuncPoint>()
                {
                    new FuncPoint()
                    {
                        FuncType=FuncType.MinPrice,
                        IsShow=true,
                    }
                }
            };
        }
    }


    /// <summary>
    /// 新功能提示
    /// </summary>
    public class FuncPoint
    {

        public FuncType FuncType;

        public bool IsShow;

        /// <summary>
        /// Both fields keep their defaults: IsShow is false and FuncType is the enum's zero value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FuncPoint()
        {
        }
    }
}
