/*
 * Declares a model class that adds no members of its own, relying wholly on its base type, with an
 * empty constructor that is never inlined.
 */
using Pro.BidDBDaoSogou;
using Pro.BidSogouEnum.Model.BidTaskRecord;
using Pro.Common;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace Pro.BidSogou.Model.BidTaskRecord
{
    /// <summary>
    /// Listing INotifyPropertyChanged here adds no new members; any property-change events come
    /// from the base type.
    /// </summary>
    public class MTaskRecord : MTaskRecordBase, INotifyPropertyChanged
    {
        //创建【实例】。
        [MethodImpl(MethodImplOptions.NoInlining)]

        public MTaskRecord()
        {
        }
    }
}
