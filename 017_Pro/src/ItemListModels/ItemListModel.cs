/*
 * Holds one replaceable observable collection of untyped items, exposed through a property whose
 * accessors are never inlined.
 */
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace ItemListModels
{
    internal class ItemListModel
    {
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private ObservableCollection<object> items;

        /// <summary>
        /// Null until assigned; setting it swaps the instance, so CollectionChanged handlers
        /// attached to the previous collection don't carry over.
        /// </summary>
        public ObservableCollection<object> Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => items;
            [MethodImpl(MethodImplOptions.NoInlining)]
            set => items = value;
        }
    }
}
