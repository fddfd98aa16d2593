/*
 * Exposes one settable observable collection that holds objects of any type.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;

namespace Catalog
{
    class ItemStore
    {

        /// <summary>
        /// Null until assigned, because there is no initializer.
        /// </summary>
        public ObservableCollection<Object> Items { get; set; }
    }
}
