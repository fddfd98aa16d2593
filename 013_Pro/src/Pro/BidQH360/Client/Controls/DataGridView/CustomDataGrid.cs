namespace Pro.BidQH360.Client.Controls.DataGridView
{
    /// <summary>
    /// The 360 client's paging grid of the backup-detail windows: the Shenma client's grid, under the name the 360 XAML uses.
    /// </summary>
    public class CustomDataGrid : Pro.BidShenma.Client.Controls.DataGridView.CustomDataGrid
    {
    }
}
