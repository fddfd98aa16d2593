namespace Pro.Model.Enum
{
    /// <summary>
    /// What a batch paste or import did with one line (BatchHelper.Type).
    /// </summary>
    public enum BatchType
    {
        CheckError, EmptyLine, Plan, Group, PlanInsert, PlanSave, InsertPlan, GroupInsert, GroupSave, GroupUpdate, InsertGroup,
        KeywordInsert, KeywordUpdate, KeyWordCheckError, KeyWordEmptyRow, KeyWordFilterKeyWord, KeyWordFilterPlan,
        KeyWordSuccessAdd, KeyWordSuccessAddSuccess, InsertIdea, UpdateIdea, InsertSublink, UpdateSublink,
        ItemInsert, ItemUpdate, PhoneInsert, PhoneUpdate
    }
}
