/*
 * Code-behind for a selector that forwards check box changes through Event_SelectedChanged and
 * hands callers a list of PhysicalType values held in _PhysicalTypeList.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using Pro.GallaLor.MyEnum;

namespace Pro.GallaLor.Control
{
    /// <summary>
    /// Interaction logic for PhysicalSelector.xaml
    /// </summary>
    public partial class PhysicalSelector : UserControl
    {
        List<PhysicalType> _PhysicalTypeList = new List<PhysicalType>();
        public event RoutedEventHandler  Event_SelectedChanged;
     
        public PhysicalSelector()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the original sender and args through, so subscribers can see which check box
        /// changed; nothing is raised with no subscribers.
        /// </summary>
        private void CheckBox_CheckeChanged(object sender, RoutedEventArgs e)
        {
            if (Event_SelectedChanged!=null)
            {
                Event_SelectedChanged.Invoke(sender,e);
            }
        }
        /// <summary>
        /// Refills the list before returning it, so the result always holds the same eight types in
        /// a fixed order, whatever the check boxes show.
        /// </summary>
        public List<PhysicalType> GetList()
        {
            GetIsChecked();
            return _PhysicalTypeList;
        }
        public void SetList(List<PhysicalType> list)
        {
            // Keeps the caller's list by reference; the next GetList clears and refills that same
            // list object.
            _PhysicalTypeList = list;
        }
        private void GetIsChecked()
        {
           _PhysicalTypeList.Clear();

           _PhysicalTypeList.Add(PhysicalType.Account);
           _PhysicalTypeList.Add(PhysicalType.Plan);
           _PhysicalTypeList.Add(PhysicalType.Group);
           _PhysicalTypeList.Add(PhysicalType.Keyword);
           _PhysicalTypeList.Add(PhysicalType.Idea);
           _PhysicalTypeList.Add(PhysicalType.Sublink);
           _PhysicalTypeList.Add(PhysicalType.Queryword);
           _PhysicalTypeList.Add(PhysicalType.Region);
        }
        
        
    }
}
