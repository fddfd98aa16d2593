/*
 * Holds a replaceable observable collection of untyped items.
 */
using System.Collections.ObjectModel;

namespace ItemContainers
{
    internal class ItemContainer
    {
        public ObservableCollection<object> Items { get; set; }
    }
}
