using System.Windows.Controls;

namespace MelriRio.Component
{
    public class ProButton : Button
    {
    }
}
