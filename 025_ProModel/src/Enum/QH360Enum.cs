namespace Pro.Model.Enum
{
    /// <summary>
    /// The 360 platform's codes the program keeps for its items.
    /// </summary>
    public class QH360Enum
    {
        /// <summary>
        /// The kinds of a FengWu (rich) creative.
        /// </summary>
        public enum FengWuType
        {
            Windows, Links, Lists, Guides,
            windows = Windows
        }

        public enum OnlineStatus
        {
            None, QH360_FengWu_Passed
        }

        /// <summary>
        /// Whether a field of a local item was changed.
        /// </summary>
        public enum ColumnState
        {
            NoChange, Changed
        }

        public enum Status
        {
            enable, pause
        }

        /// <summary>
        /// How a local item differs from the platform's.
        /// </summary>
        public enum OnlineType
        {
            Default, None, Normal, Add, Update, Delete, CutAdd, CutDelete, Conflict, UpdatePlan, Discard, Online
        }

        /// <summary>
        /// The result of a local edit of an item in the navigation.
        /// </summary>
        public enum NavigateEditType
        {
            None, Add, Edit, Deleted, AddError, EditError, DeletedError
        }

        public enum ReportItemType
        {
            Account, Plan, Group, Keyword, Idea, Create, Sublink, SearchWord, APlan, AGroup, AKeyWord, ACreate, ASearchWord, ASendUrl,
            全部分析, 大区分析, 区域分析, 区下详细, 顾问分析, 顾问下属分析, 销售下属分析
        }
    }

    /// <summary>
    /// The Sogou codes under the desktop program's name: the same nested enums as the Sogou
    /// bidding part's.
    /// </summary>
    public class SogouEnum : Pro.BidSogou.Enum.SogouEnum
    {
    }
}
