/*
 * WPF control adding no behavior beyond Control; the constructor does nothing.
 */
using System.Windows.Controls;

namespace MelriRio.Controls
{
    public class CircleSpin : System.Windows.Controls.Control
    {
        public CircleSpin()
        {


        }
    }
}
