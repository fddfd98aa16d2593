/*
 * Declares INotifyPropertyChanged on the tab-relation backup base type and adds no members.
 */
using System.ComponentModel;

namespace Pro.BidQH360.Model.BidData
{
    public class MKTabRelationBackupDetail : MKTabRelationBackupDetailBase, INotifyPropertyChanged
    {
        public MKTabRelationBackupDetail()
        {

        }
    }
}
