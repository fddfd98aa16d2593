namespace Pro.Model.Shenma
{
    /// <summary>
    /// Column indexes run 0 to 112 without gaps. Each editable field from Title (15) to
    /// IosDownloadAddr (44) has a Tag column 30 later and a Backup column 60 later. For example,
    /// Title is 15, TitleTag is 45 and TitleBackup is 75. Adding or reordering a field here means
    /// changing all three blocks together.
    /// </summary>
    public enum EAdvancedGolden
    {
        AdvancedGoldenUuid = 0,
        AdvancedGoldenID = 1,
        Planuuid = 2,
        PlanID = 3,
        Groupuuid = 4,
        GroupID = 5,
        /// <summary>
        /// The pause, tag and repeat flags keep their backups next to them instead of in the backup
        /// block.
        /// </summary>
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
        Description = 16,
        Img = 17,
        ImgUrl = 18,
        DisplayUrl = 19,
        DestinationUrl = 20,
        Label1 = 21,
        /// <summary>
        /// Sub-fields are numbered label then position: Subdescription23 is the third entry under
        /// Label2. Every label group has the same seven-column shape.
        /// </summary>
        Subdescription11 = 22,
        SubdestinationUrl11 = 23,
        Subdescription12 = 24,
        SubdestinationUrl12 = 25,
        Subdescription13 = 26,
        SubdestinationUrl13 = 27,
        Label2 = 28,
        Subdescription21 = 29,
        SubdestinationUrl21 = 30,
        Subdescription22 = 31,
        SubdestinationUrl22 = 32,
        Subdescription23 = 33,
        SubdestinationUrl23 = 34,
        Label3 = 35,
        Subdescription31 = 36,
        SubdestinationUrl31 = 37,
        Subdescription32 = 38,
        SubdestinationUrl32 = 39,
        Subdescription33 = 40,
        SubdestinationUrl33 = 41,
        PhoneNumber = 42,
        AndroidDownloadAddr = 43,
        IosDownloadAddr = 44,
        /// <summary>
        /// The Tag block repeats the field order above exactly, starting at 45.
        /// </summary>
        TitleTag = 45,
        DescriptionTag = 46,
        ImgTag = 47,
        ImgUrlTag = 48,
        DisplayUrlTag = 49,
        DestinationUrlTag = 50,
        Label1Tag = 51,
        Subdescription11Tag = 52,
        SubdestinationUrl11Tag = 53,
        Subdescription12Tag = 54,
        SubdestinationUrl12Tag = 55,
        Subdescription13Tag = 56,
        SubdestinationUrl13Tag = 57,
        Label2Tag = 58,
        Subdescription21Tag = 59,
        SubdestinationUrl21Tag = 60,
        Subdescription22Tag = 61,
        SubdestinationUrl22Tag = 62,
        Subdescription23Tag = 63,
        SubdestinationUrl23Tag = 64,
        Label3Tag = 65,
        Subdescription31Tag = 66,
        SubdestinationUrl31Tag = 67,
        Subdescription32Tag = 68,
        SubdestinationUrl32Tag = 69,
        Subdescription33Tag = 70,
        SubdestinationUrl33Tag = 71,
        PhoneNumberTag = 72,
        AndroidDownloadAddrTag = 73,
        IosDownloadAddrTag = 74,
        /// <summary>
        /// The Backup block starts at 75. It repeats the same field order, after the Tag block.
        /// </summary>
        TitleBackup = 75,
        DescriptionBackup = 76,
        ImgBackup = 77,
        ImgUrlBackup = 78,
        DisplayUrlBackup = 79,
        DestinationUrlBackup = 80,
        Label1Backup = 81,
        Subdescription11Backup = 82,
        SubdestinationUrl11Backup = 83,
        Subdescription12Backup = 84,
        SubdestinationUrl12Backup = 85,
        Subdescription13Backup = 86,
        SubdestinationUrl13Backup = 87,
        Label2Backup = 88,
        Subdescription21Backup = 89,
        SubdestinationUrl21Backup = 90,
        Subdescription22Backup = 91,
        SubdestinationUrl22Backup = 92,
        Subdescription23Backup = 93,
        SubdestinationUrl23Backup = 94,
        Label3Backup = 95,
        Subdescription31Backup = 96,
        SubdestinationUrl31Backup = 97,
        Subdescription32Backup = 98,
        SubdestinationUrl32Backup = 99,
        Subdescription33Backup = 100,
        SubdestinationUrl33Backup = 101,
        PhoneNumberBackup = 102,
        AndroidDownloadAddrBackup = 103,
        IosDownloadAddrBackup = 104,
        /// <summary>
        /// Performance and time columns follow both shadow blocks.
        /// </summary>
        RCtr = 105,
        RImpression = 106,
        RClick = 107,
        RCpc = 108,
        RCost = 109,
        CreateTime = 110,
        UpdateTime = 111,
        NegativeReason = 112,
    }
}
