using System.Windows.Controls;

namespace MelriRio.Component
{
    public class ColumnButton : Button
    {
    }
}
