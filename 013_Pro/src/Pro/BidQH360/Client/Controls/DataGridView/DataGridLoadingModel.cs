/*
 * Two plain holders for data-grid loading, one carrying a string tag and one an observable
 * collection of row items.
 */
namespace Pro.BidQH360.Client.Controls.DataGridView
{
    class DataGridTaskModle
    {
        public string Tag { get; set; }
    }

    class DataGridInvokeModle
    {
        public System.Collections.ObjectModel.ObservableCollection<object> Items { get; set; }
    }
}
