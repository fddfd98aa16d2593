/*
 * Account model adding no members; its data and INotifyPropertyChanged members come from
 * MAccountBase.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.BidSogou.Model.BidData
{
    public class MAccount : MAccountBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MAccount()
        {
        }
    }
}
