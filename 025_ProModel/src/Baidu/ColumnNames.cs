namespace Pro.Model.Baidu
{
    /// <summary>
    /// Column names of the desktop program's Baidu tables, written into SQL by their names.
    /// </summary>
    public enum EAccount
    {
        ID, AccountID, CAPTION_BD_ACCOUNT
    }

    public enum EPlan
    {
        CampaignId
    }

    public enum EGroup
    {
        GroupId
    }

    public enum EKeyWord
    {
    }
}
