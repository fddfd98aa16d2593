/*
 * Holds a settable list of arbitrary objects that raises change notifications when items are added
 * or removed.
 */
using System.Collections.ObjectModel;

namespace App.ItemModels
{
    class ItemContainer
    {
        public ObservableCollection<object> Items { get; set; }
    }
}
