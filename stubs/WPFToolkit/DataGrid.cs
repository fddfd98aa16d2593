// Stand-in for the WPF Toolkit (WPFToolkit.dll, namespace Microsoft.Windows.Controls): its grid and
// date picker were folded into WPF itself, so each type here is WPF's own control under the old name.
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/wpf/2008/toolkit", "Microsoft.Windows.Controls")]

namespace Microsoft.Windows.Controls
{
    public class DataGrid : System.Windows.Controls.DataGrid { }
    public class DataGridTemplateColumn : System.Windows.Controls.DataGridTemplateColumn { }
    public class DataGridTextColumn : System.Windows.Controls.DataGridTextColumn { }
    public class DatePicker : System.Windows.Controls.DatePicker { }
}
