/*
 * Code-behind for an account check control that is bound to a VAccountPhysicalModel through the
 * DataContext, which the Model setter assigns.
 */
using Pro.GallaLor.Model;
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// AccountPhysical.xaml 的交互逻辑
    /// </summary>
    public partial class AccountPhysical : UserControl
    {
        VAccountPhysicalModel model; 
        public AccountPhysical()
        {
            InitializeComponent();
        }

        public AccountPhysical(VAccountPhysicalModel m)
            : this()
        {
            this.Model = m;
        }
        public VAccountPhysicalModel Model
        {
            set
            {
                model = value;
                this.DataContext = value;
            }
            get
            {
                // Reads back from DataContext rather than the field, so it returns null whenever
                // DataContext holds anything that is not a VAccountPhysicalModel.
                return this.DataContext as VAccountPhysicalModel;
            }

        }
    }
}
