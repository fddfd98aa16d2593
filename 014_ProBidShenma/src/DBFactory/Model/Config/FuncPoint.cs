/*
 * Pairs a FuncType with an IsShow flag in public fields; the class is plain data with no
 * behaviour.
 */
using System.Runtime.CompilerServices;
using FuncType = Pro.BidShenma.Common.FuncType;

namespace Pro.BidShenma.DBFactory.Model.Config
{
    public class FuncPoint
    {
        public FuncType FuncType;

        public bool IsShow;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public FuncPoint()
        {
        }
    }
}
