/*
 * Holds a settable observable collection of untyped items for binding.
 */
namespace ItemsModel
{
    using System;
    using System.Collections.ObjectModel;


    class ItemsContainer
    {
        public ObservableCollection<Object> Items { get; set; }
    }
}
