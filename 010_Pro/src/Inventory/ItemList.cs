/*
 * Holds a replaceable, observable list of untyped items that raises change events on add or
 * remove.
 */
namespace Inventory {
    using System.Collections.ObjectModel;
    internal class ItemList {
        /// <summary>
        /// Starts as null until a caller assigns a collection.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<object> Items {get;set;}
    }
}
