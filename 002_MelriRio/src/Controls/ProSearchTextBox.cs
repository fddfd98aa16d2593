using System.Windows.Controls;

namespace MelriRio.Controls
{
    public class ProSearchTextBox : TextBox
    {
    }
}
