/*
 * Code-behind for an account list entry control; setting Model stores the view model and makes it
 * the DataContext, so the XAML bindings read its properties.
 */
using System.Windows;
using System.Windows.Controls;

namespace Pro.GallaLor.Control
{
   using Pro.GallaLor.Model;
    /// <summary>
    /// AccountItem.xaml 的交互逻辑
    /// </summary>
    public partial class AccountItem : UserControl
    {
        private VAccountItemModel model;
        public AccountItem()
        {
            InitializeComponent();
        }
        public VAccountItemModel Model
        {
            set
            {
                model = value;
                this.DataContext = value;
            }
            get { return this.model; }

        }

        /// <summary>
        /// Chaining to the parameterless constructor runs InitializeComponent before the model is
        /// assigned.
        /// </summary>
        public AccountItem(VAccountItemModel m)
            : this()
        {
            this.Model = m;
        }
    }
}
