/*
 * Code-behind for a domain check control that shows a VDomainInfoModel: the Model setter stores it
 * and sets it as DataContext, and the model constructor chains to this() so the layout exists
 * first.
 */
using Pro.GallaLor.Model;
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// DomainPhysical.xaml 的交互逻辑
    /// </summary>
    public partial class DomainPhysical : UserControl
    {

        private VDomainInfoModel model;
        public DomainPhysical()
        {
            InitializeComponent();
        }

        public DomainPhysical(VDomainInfoModel m) : this() {
            this.Model = m;
        }
        public VDomainInfoModel Model
        {
            set { model = value; this.DataContext = value; }
            get { return model; }

        }
    }
}
