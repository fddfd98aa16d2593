/*
 * Code-behind for a XAML user control that only loads its markup.
 */
using System.Windows.Controls;

namespace Pro.BidSogou.Client.BidKeyword
{
	public partial class BidAnalyzes : UserControl
	{
		public BidAnalyzes()
		{
			// Builds the child elements from the paired XAML.
			this.InitializeComponent();
		}
	}
}
