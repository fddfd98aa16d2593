namespace MelriRio
{
    /// <summary>
    /// What a search result of TreeSearch stands for. The callers name the kinds in several ways;
    /// the other names are aliases.
    /// </summary>
    public enum ESearchModelType
    {
        EAccount,
        EPlan,
        EGroup,
        Folder,

        Plan = EPlan,
        Group = EGroup,
        planModel = EPlan,
        groupModel = EGroup,
        folderModel = Folder
    }

    /// <summary>
    /// One result of a TreeSearch: the item found, its parent and its account.
    /// </summary>
    public class SearchModel
    {
        public string ItemName { get; set; }

        public string ItemID { get; set; }

        public string ItemUuid { get; set; }

        public string ParentID { get; set; }

        public string ParentUuid { get; set; }

        public string AccountID { get; set; }

        public string PlanName { get; set; }

        public ESearchModelType ModelType { get; set; }

        public override string ToString()
        {
            return string.IsNullOrEmpty(PlanName) ? ItemName : PlanName + " > " + ItemName;
        }
    }
}
