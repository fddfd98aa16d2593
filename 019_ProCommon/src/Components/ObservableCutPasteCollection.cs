/*
 * Adds paste and cut operations to an observable collection by passing each whole batch of items
 * to range helpers.
 */
using Pro.Common.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Pro.Common.Components
{
    public class ObservableCutPasteCollection<T> : ObservableCollection<T>, ICutPasteCollection<T>, ICutCollection<T>
    {
        public void PasteInto(IEnumerable<T> items, int index)
        {
            // Passes suppressCollectionChanged as true and suppressCollectionChangedUntilDemanded
            // as false for this insert at index.
            this.InsertRange(index, items, suppressCollectionChanged: true, suppressCollectionChangedUntilDemanded: false);
        }

        public void CutFrom(IEnumerable<T> items)
        {
            this.RemoveRangeAndNotifyOnCompletion(items);
        }
    }
}
