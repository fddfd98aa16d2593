/*
 * Holds a replaceable observable collection of untyped items.
 */
using System.Collections.ObjectModel;

namespace ItemHolders
{
    internal class ItemHolder
    {
        public ObservableCollection<object> Items { get; set; }
    }
}
