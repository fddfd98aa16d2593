using System.Reflection;
using Pro.Bidding.Enum;

namespace Pro.BidSogou.Model.BidData
{
    /// <summary>
    /// 关键词列表的一行：关键词本身的列（MBidKeywordBase）加上它的竞价规则里列表要显示的几列。
    /// </summary>
    public class MBidKeywordViewBase : MBidKeywordBase
    {
        private BidEnum.EDeviceType device = (BidEnum.EDeviceType)(-1);
        private int region;
        private int defaultRegion;
        private string showRuleDescript = string.Empty;

        /// <summary>
        /// 规则的竞价设备；-1 表示关键词还没有竞价规则。
        /// </summary>
        public BidEnum.EDeviceType Device
        {
            get { return device; }
            set
            {
                device = value;
                NotifyPropertyChanged("Device");
            }
        }

        /// <summary>
        /// 规则的竞价地域（地域码，0 为没有）。
        /// </summary>
        public int Region
        {
            get { return region; }
            set
            {
                region = value;
                NotifyPropertyChanged("Region");
            }
        }

        /// <summary>
        /// 计划的默认出价地域（地域码，0 为没有）。
        /// </summary>
        public int DefaultRegion
        {
            get { return defaultRegion; }
            set
            {
                defaultRegion = value;
                NotifyPropertyChanged("DefaultRegion");
            }
        }

        /// <summary>
        /// 列表上显示的规则说明。
        /// </summary>
        public string ShowRuleDescript
        {
            get { return showRuleDescript; }
            set
            {
                showRuleDescript = value;
                NotifyPropertyChanged("ShowRuleDescript");
            }
        }

        /// <summary>
        /// 抄下另一行的关键词列（可写的公有属性）和这里的规则列。
        /// </summary>
        public void Copy(MBidKeywordViewBase other)
        {
            if (other == null) return;
            foreach (PropertyInfo p in typeof(MBidKeywordBase).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    p.SetValue(this, p.GetValue(other));
            }
            Device = other.Device;
            Region = other.Region;
            ShowRuleDescript = other.ShowRuleDescript;
        }
    }
}
