/*
 * Holds the data for one tree view item: an index that the constructor sets to zero, a name, an
 * ID, an item type and an integer pause value.
 */
using System;

namespace Pro.BidSogou.Client.Controls.GridTreeView
{
    public class TreeViewIndexData 
    {
        public TreeViewIndexData() 
        {
            Index = 0;
        }

        public long Index { get; set; } 
        public string Name { get; set; }
        public long ID { get; set; }
        public TreeViewItemType ItemType { get; set; }

        public int Pause { get; set; }
    }
}
