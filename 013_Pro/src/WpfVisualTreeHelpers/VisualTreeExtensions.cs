/*
 * Walks up the WPF visual tree from a starting element to find the nearest ancestor of a requested
 * type.
 */
using System; using System.Collections.Generic; using System.Data; using System.Linq; using System.Text; using System.Runtime.CompilerServices; using System.Threading; using System.Threading.Tasks; using System.Windows; using System.Windows.Controls; using System.Windows.Media;
namespace WpfVisualTreeHelpers {
    internal static class VisualTreeExtensions {
        /// <summary>
        /// Tests the start node first, so an element already of type T returns itself; returns null
        /// when a is null or no ancestor matches.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static T FindAncestor<T>(DependencyObject a) where T: class {
            while (a != null) {
                if (a is T) return a as T;
                a = VisualTreeHelper.GetParent(a);
            }
            return default(T);
        }
    }
}
