/*
 * Declares a concrete DBidRankMemoryBase subclass whose only added member is an empty public
 * constructor.
 */
using Jw.Common;
using System.Windows;
using Pro.Common.Util;

namespace Pro.BidQH360.Dal.BidData
{
    public class DBidRankMemory : DBidRankMemoryBase
    {
        /// <summary>
        /// NoInlining stops the JIT from inlining this constructor into its callers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public DBidRankMemory()
        {
        }
    }
}
