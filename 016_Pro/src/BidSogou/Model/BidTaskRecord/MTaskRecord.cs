/*
 * Concrete type over MTaskRecordBase whose only member is a parameterless constructor chaining to
 * base.
 */
using System.ComponentModel;
using System.Windows;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    public class MTaskRecord : MTaskRecordBase, INotifyPropertyChanged
    {
        public MTaskRecord() : base() { }        
    }    
}
