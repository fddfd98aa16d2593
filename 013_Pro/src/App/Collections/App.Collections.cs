/*
 * Wraps one observable collection of untyped items.
 */
using System.Collections.ObjectModel;

namespace App.Collections
{
	internal class ItemHolder
	{
		/// <summary>
		/// Starts null until assigned, and the setter swaps the whole collection.
		/// </summary>
		public ObservableCollection<object> Items { get; set; }
	}
}
