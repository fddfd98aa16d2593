namespace Pro.Model.TreeModels
{
    /// <summary>
    /// What a node of a navigation tree stands for.
    /// </summary>
    public enum TreeItemType
    {
        Normal, Root, TreeRootNode, User, Account, Plan, Group, Keyword, Folder, Folder_Child, FolderType, FolderList, Template, Rule,
        SubProject, All, TreeBiddingFolder, TreeBiddingFolderSub, TreeAccount,
        BaiduAccount, BaiduPlan, BaiduGroup, RankGroup, AccountSearch, QSearch, QSearch_Child, ParamName, BaseSearchDetail,
        BaseSearchPublish, BaseSearchFilter, Search, SearchItem, SearchModel, SearchModelValue, SearchRouted, PlanItem, SublinkItem,
        URLItem, Page, PageWithUnderLine, PageWithUniqueAndUnderLine, DisplayName, Guandi, GuandiDetail, ChuangyiType,
        ChuangyiTypeDetail, CountWordStatistics, BiddingPrice, BiddingPostion, BiddingPlanQS, BiddingAccountQS, AccountType,
        ALLACCOUNT, AUTHORIZATIONACCOUNT, ADSearchTemplate, ADSearchDetail, AdversaryCrawlWord, Mobile_Keyword,
        BidRoot, BidFolder,
        // One account, one plan, one group and one bidding folder under the several names the trees set and test.
        Project = Account, Campaign = Plan, TreePlan = Plan, AdGroup = Group, KeyWordGroup = Group, TreeGroup = Group,
        PLAN = Plan, GROUP = Group, 账户 = Account, 计划 = Plan, 单元 = Group, 推广计划 = Plan, 推广组 = Group, BiddingFolder = FolderList, 调价文件夹 = BiddingFolder,
        BiddingFolderItem = BiddingFolder
    }

    /// <summary>
    /// Which view a tree serves.
    /// </summary>
    public enum TreeDataType
    {
        Editor, Folder, Export, Import, Search, SearchRank, Upload, Bidding, Bid, DataEditor, Vertical
    }
}
