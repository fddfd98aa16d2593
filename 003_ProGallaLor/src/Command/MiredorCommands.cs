/*
 * Declares one shared routed command that views can bind to and handle.
 */
namespace Pro.GallaLor.Command
{
    using System.Windows.Input;

    public class MiredorCommands
    {
        public static RoutedCommand PhysicalCommand = new RoutedCommand();
    }
}
