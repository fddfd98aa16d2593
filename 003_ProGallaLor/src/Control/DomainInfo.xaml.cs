/*
 * Code-behind for a domain details control; the Model setter keeps the VDomainInfoModel in a field
 * and sets it as DataContext for the XAML bindings, and the getter returns the field.
 */
using Pro.GallaLor.Model;
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// DomainInfo.xaml 的交互逻辑
    /// </summary>
    public partial class DomainInfo : UserControl
    {
        private VDomainInfoModel model;
        public VDomainInfoModel Model
        {
            set
            {
                model = value; this.DataContext = value;
            }
            get
            {
                return model;
            }

        }
        public DomainInfo()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs InitializeComponent through this() before the model is bound.
        /// </summary>
        public DomainInfo(VDomainInfoModel m) : this()
        {
            this.Model = m;
        }
    }
}
