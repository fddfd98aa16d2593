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
    //数据库版本。
    public class MDBVersion : MDBVersionBase, INotifyPropertyChanged
    {
        //创建【实例】。
        [MethodImpl(MethodImplOptions.NoInlining)]

        public MDBVersion()
        {
        }
    }
}
