/*
 * Adds nothing to MAccountBase; the constructor only runs the base constructor.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidQH360.Model.BidData
{
    public class MAccount : MAccountBase, INotifyPropertyChanged
    {
        public MAccount()
            : base()
        {
        }
    }
}
