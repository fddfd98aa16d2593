using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRio.Component
{
    /// <summary>
    /// The paging and selection state of a virtual list: Total rows exist, PageSize of them are
    /// shown from Top on, and Selected maps the id of every selected row to its position. Ids of a
    /// position range come from GetIds(begin, end), end inclusive. Kept free of UI types.
    /// </summary>
    internal class VirtualPager
    {
        private int anchor = -1;

        public VirtualPager()
        {
            Selected = new Dictionary<string, int>();
            PageIds = new List<string>();
            PageSize = 1;
        }

        public int Total { get; private set; }

        public int Top { get; private set; }

        public int PageSize { get; private set; }

        public Dictionary<string, int> Selected { get; set; }

        public List<string> PageIds { get; private set; }

        public Func<int, int, List<string>> GetIds { get; set; }

        public int MaxTop
        {
            get { return Math.Max(0, Total - PageSize); }
        }

        /// <summary>
        /// Number of rows on the current page.
        /// </summary>
        public int PageCount
        {
            get { return Math.Max(0, Math.Min(PageSize, Total - Top)); }
        }

        public void SetTotal(int total)
        {
            Total = Math.Max(0, total);
            Top = Math.Min(Top, MaxTop);
        }

        public void SetPageSize(int pageSize)
        {
            PageSize = Math.Max(1, pageSize);
            Top = Math.Min(Top, MaxTop);
        }

        /// <summary>
        /// Moves the page, kept within the rows; true when it moved.
        /// </summary>
        public bool SetTop(int top)
        {
            int t = Math.Max(0, Math.Min(top, MaxTop));
            bool moved = t != Top;
            Top = t;
            return moved;
        }

        /// <summary>
        /// Fetches the ids of the current page.
        /// </summary>
        public List<string> LoadPageIds()
        {
            int count = PageCount;
            List<string> ids = count > 0 && GetIds != null ? GetIds(Top, Top + count - 1) : null;
            PageIds = ids ?? new List<string>();
            return PageIds;
        }

        public void Clear()
        {
            Total = 0;
            Top = 0;
            PageIds = new List<string>();
            anchor = -1;
        }

        /// <summary>
        /// A click on a row of the page: alone it selects just that row, with toggle it adds or
        /// removes the row, with range it selects every row from the last clicked one to it.
        /// False when the row is not on the page.
        /// </summary>
        public bool Click(int row, bool toggle, bool range)
        {
            if (row < 0 || row >= PageIds.Count)
            {
                return false;
            }
            int pos = Top + row;
            string id = PageIds[row];
            if (range && anchor >= 0)
            {
                SelectRange(anchor, pos);
                return true;
            }
            if (toggle)
            {
                if (!Selected.Remove(id))
                {
                    Selected[id] = pos;
                }
            }
            else
            {
                Selected.Clear();
                Selected[id] = pos;
            }
            anchor = pos;
            return true;
        }

        /// <summary>
        /// Selects exactly the rows between two positions, both included.
        /// </summary>
        public void SelectRange(int from, int to)
        {
            int begin = Math.Max(0, Math.Min(from, to));
            int end = Math.Min(Total - 1, Math.Max(from, to));
            Selected.Clear();
            List<string> ids = end >= begin && GetIds != null ? GetIds(begin, end) : null;
            if (ids == null)
            {
                return;
            }
            for (int i = 0; i < ids.Count; i++)
            {
                Selected[ids[i]] = begin + i;
            }
        }

        /// <summary>
        /// The selected ids in row order.
        /// </summary>
        public List<string> SelectedIds
        {
            get { return Selected.OrderBy(p => p.Value).Select(p => p.Key).ToList(); }
        }
    }
}
