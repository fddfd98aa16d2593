using System.Collections.Generic;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.TreeModels;

namespace Pro.Model.Event
{
    /// <summary>
    /// The filters on the account editor's grids: the tree selection (account, plan, group), the
    /// saved search template, the header filters and the text search of each grid.
    /// </summary>
    public class FilterEventArgs
    {
        public FilterEventArgs()
        {
            HeaderSearchs = new Dictionary<DataType, Dictionary<string, MSearchs>>();
            DicTextSearch = new Dictionary<DataType, MTextSearch>();
        }

        public string AccountId { get; set; }
        public string AccountUuid { get; set; }
        public string PlanId { get; set; }
        public string PlanUuid { get; set; }
        public string PlanName { get; set; }
        public string GroupId { get; set; }
        public string GroupUuid { get; set; }
        public string GroupName { get; set; }

        public TreeBaseModel EditorTreeSelectedItem { get; set; }
        public TreeBaseModel SearchTreeSelectedItem { get; set; }

        public MSearchs TemplateSearchs { get; set; }

        /// <summary>
        /// Header filters of each grid, keyed by column.
        /// </summary>
        public Dictionary<DataType, Dictionary<string, MSearchs>> HeaderSearchs { get; set; }

        public Dictionary<DataType, MTextSearch> DicTextSearch { get; set; }

        /// <summary>
        /// Drops the tree selection and every header and text filter; the template stays.
        /// </summary>
        public void ClearAll()
        {
            AccountId = AccountUuid = PlanId = PlanUuid = PlanName = GroupId = GroupUuid = GroupName = null;
            EditorTreeSelectedItem = null;
            SearchTreeSelectedItem = null;
            HeaderSearchs.Clear();
            DicTextSearch.Clear();
        }
    }
}

namespace Pro.Model.Common
{
    /// <summary>
    /// The text search of one grid: the lines searched for and whether they must match exactly.
    /// </summary>
    public class MTextSearch
    {
        public MTextSearch()
        {
            SearchText = new List<string>();
        }

        public bool SearchIsAccurate { get; set; }
        public List<string> SearchText { get; set; }
        public string SearchTextString { get; set; }
    }
}
