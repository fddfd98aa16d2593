namespace Pro.Model.Shenma
{
    /// <summary>
    /// Column indexes run 0 to 52 without gaps. Unlike EAdvancedGolden, the Backup block comes
    /// before the Tag block. Each field from 15 to 24 has a Backup column 10 later and a Tag column
    /// 20 later. For example, Title is 15, TitleBackup is 25 and TitleTag is 35.
    /// </summary>
    public enum EAdvancedImgLink
    {
        AdvancedImgLinkUuid = 0,
        AdvancedImgLinkID = 1,
        Planuuid = 2,
        PlanID = 3,
        Groupuuid = 4,
        GroupID = 5,
        PauseTag = 6,
        Pause = 7,
        PauseBackup = 8,
        Tag = 9,
        TagBackup = 10,
        RepeatTag = 11,
        RepeatTagBackup = 12,
        OnlineStatus = 13,
        LocalState = 14,
        Title = 15,
        /// <summary>
        /// Img comes before Description here, which is the reverse of EAdvancedGolden.
        /// </summary>
        Img = 16,
        ImgUrl = 17,
        Description = 18,
        DisplayUrl = 19,
        DestinationUrl = 20,
        SubDescription1 = 21,
        SubDescriptionUrl1 = 22,
        SubDescription2 = 23,
        SubDescriptionUrl2 = 24,
        TitleBackup = 25,
        ImgBackup = 26,
        ImgUrlBackup = 27,
        DescriptionBackup = 28,
        DisplayUrlBackup = 29,
        DestinationUrlBackup = 30,
        SubDescription1Backup = 31,
        SubDescriptionUrl1Backup = 32,
        SubDescription2Backup = 33,
        SubDescriptionUrl2Backup = 34,
        TitleTag = 35,
        ImgTag = 36,
        ImgUrlTag = 37,
        DescriptionTag = 38,
        DisplayUrlTag = 39,
        DestinationUrlTag = 40,
        SubDescription1Tag = 41,
        SubDescriptionUrl1Tag = 42,
        SubDescription2Tag = 43,
        SubDescriptionUrl2Tag = 44,
        RCtr = 45,
        RImpression = 46,
        RClick = 47,
        RCpc = 48,
        RCost = 49,
        CreateTime = 50,
        UpdateTime = 51,
        NegativeReason = 52,
    }
}
