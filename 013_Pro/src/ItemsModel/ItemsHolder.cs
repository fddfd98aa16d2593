/*
 * Holds one replaceable ObservableCollection of untyped items, visible only inside its assembly.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace ItemsModel
{
    internal class ItemsHolder
    {
        public ObservableCollection<object> Items { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] set; }
    }
}
