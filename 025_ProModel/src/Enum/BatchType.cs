namespace Pro.Model.Enum
{
    /// <summary>
    /// What a batch paste or import did with one line (BatchHelper.Type).
    /// </summary>
    public enum BatchType
    {
        CheckError, EmptyLine, Plan, Group, PlanSave, GroupSave, GroupUpdate,
        KeywordInsert, KeywordUpdate, KeyWordCheckError, KeyWordEmptyRow, KeyWordFilterKeyWord, KeyWordFilterPlan,
        KeyWordSuccessAdd, KeyWordSuccessAddSuccess, InsertIdea, UpdateIdea, InsertSublink, UpdateSublink,
        ItemInsert, ItemUpdate, PhoneInsert, PhoneUpdate,

        // A new plan or group of a batch: the windows name it in several ways.
        PlanInsert = Plan, InsertPlan = Plan, GroupInsert = Group, InsertGroup = Group
    }
}
