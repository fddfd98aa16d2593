/*
 * Declares an account model that takes all its state and behaviour from MAccountBase, adding only
 * an empty parameterless constructor.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;
using Pro.BidShenma.Model.BidData;
using Pro.BidShenma.BidManager.Enum;

namespace Pro.BidShenma.Model.BidData
{
    public class MAccount : MAccountBase, INotifyPropertyChanged
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MAccount()
        {

        }
    }
}
