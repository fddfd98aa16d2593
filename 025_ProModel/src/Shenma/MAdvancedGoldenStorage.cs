using System;
using Pro.Common;
using Pro.Model.Enum;
using ColumnState = Pro.Model.Enum.ShenmaEnum.ColumnState;
using OnlineStatus = Pro.Model.Enum.ShenmaEnum.OnlineStatus;
using OnlineType = Pro.Model.Enum.ShenmaEnum.OnlineType;
using Status = Pro.Model.Enum.ShenmaEnum.Status;

namespace Pro.Model.Shenma
{
    /// <summary>
    /// The storage of MAdvancedGolden's pieces: the pieces name the same values in several ways (the
    /// property's field, _Name, name, and the change flags nameChanged, _NameModified and isName);
    /// each value has one field and the other names stand for it.
    /// </summary>
    public partial class MAdvancedGolden
    {
        private string _SubdestinationUrl32Backup;
        private ShenmaEnum.ColumnState _SubdestinationUrl32Tag;
        private string _SubdestinationUrl33;
        private string _SubdestinationUrl33Backup;
        private ShenmaEnum.ColumnState _SubdestinationUrl33Tag;
        private ShenmaEnum.OnlineType _Tag;
        private ShenmaEnum.OnlineType _TagBackup;
        private string _Title;
        private string _TitleBackup;
        private ShenmaEnum.ColumnState _TitleTag;
        private DateTime _Updatetime;
        private bool isSubdestinationUrl12Tag;
        private bool isSubdestinationUrl13;
        private bool isSubdestinationUrl13Backup;
        private bool isSubdestinationUrl13Tag;
        private bool isSubdestinationUrl21;
        private bool isSubdestinationUrl21Backup;
        private bool isSubdestinationUrl21Tag;
        private bool isSubdestinationUrl22;
        private bool isSubdestinationUrl22Backup;
        private bool isSubdestinationUrl22Tag;
        private bool isSubdestinationUrl23;
        private bool isSubdestinationUrl23Backup;
        private bool isSubdestinationUrl23Tag;
        private bool isSubdestinationUrl31;
        private bool isSubdestinationUrl31Backup;
        private bool isSubdestinationUrl31Tag;
        private bool isSubdestinationUrl32;
        private bool isSubdestinationUrl32Backup;
        private bool isSubdestinationUrl32Tag;
        private bool isSubdestinationUrl33;
        private bool isSubdestinationUrl33Backup;
        private bool isSubdestinationUrl33Tag;
        private bool isTag;
        private bool isTagBackup;
        private bool isTitle;
        private bool isTitleBackup;
        private bool isTitleTag;
        private bool isUpdateTime;
        private string label1;
        private string label1Backup;
        private ColumnState label1Tag;
        private string label2;
        private string label2Backup;
        private ColumnState label2Tag;
        private string label3;
        private string label3Backup;
        private ColumnState label3Tag;
        private long localState;
        private Status pause;
        private Status pauseBackup;
        private ColumnState pauseTag;
        private string phoneNumber;
        private string phoneNumberBackup;
        private ColumnState phoneNumberTag;
        private long rClick;
        private double rCost;
        private double rCpc;
        private long rCtr;
        private long rImpression;
        private long repeatTag;
        private long repeatTagBackup;
        private string subdescription11;
        private string subdescription11Backup;
        private ColumnState subdescription11Tag;
        private string subdescription12;
        private string subdescription12Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription12Tag;
        private string subdescription13;
        private string subdescription13Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription13Tag;
        private string subdescription21;
        private string subdescription21Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription21Tag;
        private string subdescription22;
        private string subdescription22Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription22Tag;
        private string subdescription23;
        private string subdescription23Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription23Tag;
        private string subdescription31;
        private string subdescription31Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription31Tag;
        private string subdescription32;
        private string subdescription32Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription32Tag;
        private string subdescription33;
        private string subdescription33Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdescription33Tag;
        private string subdestinationUrl11;
        private string subdestinationUrl11Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl11Tag;
        private string subdestinationUrl12;
        private string subdestinationUrl12Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl12Tag;
        private string subdestinationUrl13;
        private string subdestinationUrl13Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl13Tag;
        private string subdestinationUrl21;
        private string subdestinationUrl21Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl21Tag;
        private string subdestinationUrl22;
        private string subdestinationUrl22Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl22Tag;
        private string subdestinationUrl23;
        private string subdestinationUrl23Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl23Tag;
        private string subdestinationUrl31;
        private string subdestinationUrl31Backup;
        private Pro.Model.Enum.ShenmaEnum.ColumnState subdestinationUrl31Tag;
        private string subdestinationUrl32;

        private long _AdvancedGoldenid { get { return advancedGoldenID; } set { advancedGoldenID = value; } }
        private string _AdvancedGoldenuuid { get { return advancedGoldenUuid; } set { advancedGoldenUuid = value; } }
        private string _AndroidDownloadAddr { get { return androidDownloadAddr; } set { androidDownloadAddr = value; } }
        private string _AndroidDownloadAddrBackup { get { return androidDownloadAddrBackup; } set { androidDownloadAddrBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _AndroidDownloadAddrTag { get { return androidDownloadAddrTag; } set { androidDownloadAddrTag = value; } }
        private DateTime _Createtime { get { return createTime; } set { createTime = value; } }
        private string _Description { get { return description; } set { description = value; } }
        private string _DescriptionBackup { get { return descriptionBackup; } set { descriptionBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _DescriptionTag { get { return descriptionTag; } set { descriptionTag = value; } }
        private string _DestinationUrl { get { return destinationUrl; } set { destinationUrl = value; } }
        private string _DestinationUrlBackup { get { return destinationUrlBackup; } set { destinationUrlBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _DestinationUrlTag { get { return destinationUrlTag; } set { destinationUrlTag = value; } }
        private string _DisplayUrl { get { return displayUrl; } set { displayUrl = value; } }
        private string _DisplayUrlBackup { get { return displayUrlBackup; } set { displayUrlBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _DisplayUrlTag { get { return displayUrlTag; } set { displayUrlTag = value; } }
        private long _Groupid { get { return groupID; } set { groupID = value; } }
        private string _Groupuuid { get { return groupuuid; } set { groupuuid = value; } }
        private string _Img { get { return img; } set { img = value; } }
        private string _ImgBackup { get { return imgBackup; } set { imgBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _ImgTag { get { return imgTag; } set { imgTag = value; } }
        private string _ImgUrl { get { return imgUrl; } set { imgUrl = value; } }
        private string _ImgUrlBackup { get { return imgUrlBackup; } set { imgUrlBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _ImgUrlTag { get { return imgUrlTag; } set { imgUrlTag = value; } }
        private string _IosDownloadAddr { get { return iosDownloadAddr; } set { iosDownloadAddr = value; } }
        private string _IosDownloadAddrBackup { get { return iosDownloadAddrBackup; } set { iosDownloadAddrBackup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _IosDownloadAddrTag { get { return iosDownloadAddrTag; } set { iosDownloadAddrTag = value; } }
        private string _Label1 { get { return label1; } set { label1 = value; } }
        private bool label1Changed { get { return IsLabel1; } set { IsLabel1 = value; } }
        private string _Label1Backup { get { return label1Backup; } set { label1Backup = value; } }
        private bool label1BackupChanged { get { return IsLabel1Backup; } set { IsLabel1Backup = value; } }
        private ColumnState _Label1Tag { get { return label1Tag; } set { label1Tag = value; } }
        private bool label1TagChanged { get { return IsLabel1Tag; } set { IsLabel1Tag = value; } }
        private string _Label2 { get { return label2; } set { label2 = value; } }
        private bool label2Changed { get { return IsLabel2; } set { IsLabel2 = value; } }
        private string _Label2Backup { get { return label2Backup; } set { label2Backup = value; } }
        private bool label2BackupChanged { get { return IsLabel2Backup; } set { IsLabel2Backup = value; } }
        private ColumnState _Label2Tag { get { return label2Tag; } set { label2Tag = value; } }
        private bool label2TagChanged { get { return IsLabel2Tag; } set { IsLabel2Tag = value; } }
        private string _Label3 { get { return label3; } set { label3 = value; } }
        private bool label3Changed { get { return IsLabel3; } set { IsLabel3 = value; } }
        private string _Label3Backup { get { return label3Backup; } set { label3Backup = value; } }
        private bool label3BackupChanged { get { return IsLabel3Backup; } set { IsLabel3Backup = value; } }
        private ColumnState _Label3Tag { get { return label3Tag; } set { label3Tag = value; } }
        private bool label3TagChanged { get { return IsLabel3Tag; } set { IsLabel3Tag = value; } }
        private long _LocalState { get { return localState; } set { localState = value; } }
        private bool localStateChanged { get { return IsLocalState; } set { IsLocalState = value; } }
        private Pro.Model.Enum.ShenmaEnum.OnlineStatus _Onlinestatus { get { return onlineStatus; } set { onlineStatus = value; } }
        private Status _Pause { get { return pause; } set { pause = value; } }
        private bool pauseChanged { get { return IsPause; } set { IsPause = value; } }
        private Status _PauseBackup { get { return pauseBackup; } set { pauseBackup = value; } }
        private bool pauseBackupChanged { get { return IsPauseBackup; } set { IsPauseBackup = value; } }
        private ColumnState _PauseTag { get { return pauseTag; } set { pauseTag = value; } }
        private bool pauseTagChanged { get { return IsPauseTag; } set { IsPauseTag = value; } }
        private string _PhoneNumber { get { return phoneNumber; } set { phoneNumber = value; } }
        private bool phoneNumberChanged { get { return IsPhoneNumber; } set { IsPhoneNumber = value; } }
        private string _PhoneNumberBackup { get { return phoneNumberBackup; } set { phoneNumberBackup = value; } }
        private bool phoneNumberBackupChanged { get { return IsPhoneNumberBackup; } set { IsPhoneNumberBackup = value; } }
        private ColumnState _PhoneNumberTag { get { return phoneNumberTag; } set { phoneNumberTag = value; } }
        private bool phoneNumberTagChanged { get { return IsPhoneNumberTag; } set { IsPhoneNumberTag = value; } }
        private long _Planid { get { return planID; } set { planID = value; } }
        private string _Planuuid { get { return planUuid; } set { planUuid = value; } }
        private string planuuid { get { return planUuid; } set { planUuid = value; } }
        private bool planuuidChanged { get { return isPlanUuid; } set { isPlanUuid = value; } }
        private long _RClick { get { return rClick; } set { rClick = value; } }
        private bool rClickChanged { get { return IsRClick; } set { IsRClick = value; } }
        private double _RCost { get { return rCost; } set { rCost = value; } }
        private bool rCostChanged { get { return IsRCost; } set { IsRCost = value; } }
        private double _RCpc { get { return rCpc; } set { rCpc = value; } }
        private bool rCpcChanged { get { return IsRCpc; } set { IsRCpc = value; } }
        private long _RCtr { get { return rCtr; } set { rCtr = value; } }
        private bool rCtrChanged { get { return IsRCtr; } set { IsRCtr = value; } }
        private long _RImpression { get { return rImpression; } set { rImpression = value; } }
        private bool rImpressionChanged { get { return IsRImpression; } set { IsRImpression = value; } }
        private long _RepeatTag { get { return repeatTag; } set { repeatTag = value; } }
        private bool repeatTagChanged { get { return IsRepeatTag; } set { IsRepeatTag = value; } }
        private long _RepeatTagBackup { get { return repeatTagBackup; } set { repeatTagBackup = value; } }
        private bool repeatTagBackupChanged { get { return IsRepeatTagBackup; } set { IsRepeatTagBackup = value; } }
        private string _Subdescription11 { get { return subdescription11; } set { subdescription11 = value; } }
        private bool subdescription11Changed { get { return IsSubdescription11; } set { IsSubdescription11 = value; } }
        private string _Subdescription11Backup { get { return subdescription11Backup; } set { subdescription11Backup = value; } }
        private bool subdescription11BackupChanged { get { return IsSubdescription11Backup; } set { IsSubdescription11Backup = value; } }
        private ColumnState _Subdescription11Tag { get { return subdescription11Tag; } set { subdescription11Tag = value; } }
        private bool subdescription11TagChanged { get { return IsSubdescription11Tag; } set { IsSubdescription11Tag = value; } }
        private string _Subdescription12 { get { return subdescription12; } set { subdescription12 = value; } }
        private bool subdescription12Changed { get { return IsSubdescription12; } set { IsSubdescription12 = value; } }
        private string _Subdescription12Backup { get { return subdescription12Backup; } set { subdescription12Backup = value; } }
        private bool subdescription12BackupChanged { get { return IsSubdescription12Backup; } set { IsSubdescription12Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription12Tag { get { return subdescription12Tag; } set { subdescription12Tag = value; } }
        private bool subdescription12TagChanged { get { return IsSubdescription12Tag; } set { IsSubdescription12Tag = value; } }
        private string _Subdescription13 { get { return subdescription13; } set { subdescription13 = value; } }
        private bool subdescription13Changed { get { return IsSubdescription13; } set { IsSubdescription13 = value; } }
        private string _Subdescription13Backup { get { return subdescription13Backup; } set { subdescription13Backup = value; } }
        private bool subdescription13BackupChanged { get { return IsSubdescription13Backup; } set { IsSubdescription13Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription13Tag { get { return subdescription13Tag; } set { subdescription13Tag = value; } }
        private bool subdescription13TagChanged { get { return IsSubdescription13Tag; } set { IsSubdescription13Tag = value; } }
        private string _Subdescription21 { get { return subdescription21; } set { subdescription21 = value; } }
        private bool subdescription21Changed { get { return IsSubdescription21; } set { IsSubdescription21 = value; } }
        private string _Subdescription21Backup { get { return subdescription21Backup; } set { subdescription21Backup = value; } }
        private bool subdescription21BackupChanged { get { return IsSubdescription21Backup; } set { IsSubdescription21Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription21Tag { get { return subdescription21Tag; } set { subdescription21Tag = value; } }
        private bool subdescription21TagChanged { get { return IsSubdescription21Tag; } set { IsSubdescription21Tag = value; } }
        private string _Subdescription22 { get { return subdescription22; } set { subdescription22 = value; } }
        private bool subdescription22Changed { get { return IsSubdescription22; } set { IsSubdescription22 = value; } }
        private string _Subdescription22Backup { get { return subdescription22Backup; } set { subdescription22Backup = value; } }
        private bool subdescription22BackupChanged { get { return IsSubdescription22Backup; } set { IsSubdescription22Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription22Tag { get { return subdescription22Tag; } set { subdescription22Tag = value; } }
        private bool subdescription22TagChanged { get { return IsSubdescription22Tag; } set { IsSubdescription22Tag = value; } }
        private string _Subdescription23 { get { return subdescription23; } set { subdescription23 = value; } }
        private bool subdescription23Changed { get { return IsSubdescription23; } set { IsSubdescription23 = value; } }
        private string _Subdescription23Backup { get { return subdescription23Backup; } set { subdescription23Backup = value; } }
        private bool subdescription23BackupChanged { get { return IsSubdescription23Backup; } set { IsSubdescription23Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription23Tag { get { return subdescription23Tag; } set { subdescription23Tag = value; } }
        private bool subdescription23TagChanged { get { return IsSubdescription23Tag; } set { IsSubdescription23Tag = value; } }
        private string _Subdescription31 { get { return subdescription31; } set { subdescription31 = value; } }
        private bool subdescription31Changed { get { return IsSubdescription31; } set { IsSubdescription31 = value; } }
        private string _Subdescription31Backup { get { return subdescription31Backup; } set { subdescription31Backup = value; } }
        private bool subdescription31BackupChanged { get { return IsSubdescription31Backup; } set { IsSubdescription31Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription31Tag { get { return subdescription31Tag; } set { subdescription31Tag = value; } }
        private bool subdescription31TagChanged { get { return IsSubdescription31Tag; } set { IsSubdescription31Tag = value; } }
        private string _Subdescription32 { get { return subdescription32; } set { subdescription32 = value; } }
        private bool subdescription32Changed { get { return IsSubdescription32; } set { IsSubdescription32 = value; } }
        private string _Subdescription32Backup { get { return subdescription32Backup; } set { subdescription32Backup = value; } }
        private bool subdescription32BackupChanged { get { return IsSubdescription32Backup; } set { IsSubdescription32Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription32Tag { get { return subdescription32Tag; } set { subdescription32Tag = value; } }
        private bool subdescription32TagChanged { get { return IsSubdescription32Tag; } set { IsSubdescription32Tag = value; } }
        private string _Subdescription33 { get { return subdescription33; } set { subdescription33 = value; } }
        private bool subdescription33Changed { get { return IsSubdescription33; } set { IsSubdescription33 = value; } }
        private string _Subdescription33Backup { get { return subdescription33Backup; } set { subdescription33Backup = value; } }
        private bool subdescription33BackupChanged { get { return IsSubdescription33Backup; } set { IsSubdescription33Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _Subdescription33Tag { get { return subdescription33Tag; } set { subdescription33Tag = value; } }
        private bool subdescription33TagChanged { get { return IsSubdescription33Tag; } set { IsSubdescription33Tag = value; } }
        private string _SubdestinationUrl11 { get { return subdestinationUrl11; } set { subdestinationUrl11 = value; } }
        private bool subdestinationUrl11Changed { get { return IsSubdestinationUrl11; } set { IsSubdestinationUrl11 = value; } }
        private string _SubdestinationUrl11Backup { get { return subdestinationUrl11Backup; } set { subdestinationUrl11Backup = value; } }
        private bool subdestinationUrl11BackupChanged { get { return IsSubdestinationUrl11Backup; } set { IsSubdestinationUrl11Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _SubdestinationUrl11Tag { get { return subdestinationUrl11Tag; } set { subdestinationUrl11Tag = value; } }
        private bool subdestinationUrl11TagChanged { get { return IsSubdestinationUrl11Tag; } set { IsSubdestinationUrl11Tag = value; } }
        private string _SubdestinationUrl12 { get { return subdestinationUrl12; } set { subdestinationUrl12 = value; } }
        private bool subdestinationUrl12Changed { get { return IsSubdestinationUrl12; } set { IsSubdestinationUrl12 = value; } }
        private string _SubdestinationUrl12Backup { get { return subdestinationUrl12Backup; } set { subdestinationUrl12Backup = value; } }
        private bool subdestinationUrl12BackupChanged { get { return IsSubdestinationUrl12Backup; } set { IsSubdestinationUrl12Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _SubdestinationUrl12Tag { get { return subdestinationUrl12Tag; } set { subdestinationUrl12Tag = value; } }
        private bool subdestinationUrl12TagChanged { get { return isSubdestinationUrl12Tag; } set { isSubdestinationUrl12Tag = value; } }
        private string _SubdestinationUrl13 { get { return subdestinationUrl13; } set { subdestinationUrl13 = value; } }
        private bool subdestinationUrl13Changed { get { return isSubdestinationUrl13; } set { isSubdestinationUrl13 = value; } }
        private string _SubdestinationUrl13Backup { get { return subdestinationUrl13Backup; } set { subdestinationUrl13Backup = value; } }
        private bool subdestinationUrl13BackupChanged { get { return isSubdestinationUrl13Backup; } set { isSubdestinationUrl13Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _SubdestinationUrl13Tag { get { return subdestinationUrl13Tag; } set { subdestinationUrl13Tag = value; } }
        private bool subdestinationUrl13TagChanged { get { return isSubdestinationUrl13Tag; } set { isSubdestinationUrl13Tag = value; } }
        private string _SubdestinationUrl21 { get { return subdestinationUrl21; } set { subdestinationUrl21 = value; } }
        private bool subdestinationUrl21Changed { get { return isSubdestinationUrl21; } set { isSubdestinationUrl21 = value; } }
        private string _SubdestinationUrl21Backup { get { return subdestinationUrl21Backup; } set { subdestinationUrl21Backup = value; } }
        private bool subdestinationUrl21BackupChanged { get { return isSubdestinationUrl21Backup; } set { isSubdestinationUrl21Backup = value; } }
        private Pro.Model.Enum.ShenmaEnum.ColumnState _SubdestinationUrl21Tag { get { return subdestinationUrl21Tag; } set { subdestinationUrl21Tag = value; } }
        private bool subdestinationUrl21TagChanged { get { return isSubdestinationUrl21Tag; } set { isSubdestinationUrl21Tag = value; } }
        private bool subdestinationUrl22Changed { get { return isSubdestinationUrl22; } set { isSubdestinationUrl22 = value; } }
        private bool subdestinationUrl22BackupChanged { get { return isSubdestinationUrl22Backup; } set { isSubdestinationUrl22Backup = value; } }
        private bool subdestinationUrl22TagChanged { get { return isSubdestinationUrl22Tag; } set { isSubdestinationUrl22Tag = value; } }
        private bool subdestinationUrl23Changed { get { return isSubdestinationUrl23; } set { isSubdestinationUrl23 = value; } }
        private bool subdestinationUrl23BackupChanged { get { return isSubdestinationUrl23Backup; } set { isSubdestinationUrl23Backup = value; } }
        private bool subdestinationUrl23TagChanged { get { return isSubdestinationUrl23Tag; } set { isSubdestinationUrl23Tag = value; } }
        private bool subdestinationUrl31Changed { get { return isSubdestinationUrl31; } set { isSubdestinationUrl31 = value; } }
        private bool subdestinationUrl31BackupChanged { get { return isSubdestinationUrl31Backup; } set { isSubdestinationUrl31Backup = value; } }
        private bool subdestinationUrl31TagChanged { get { return isSubdestinationUrl31Tag; } set { isSubdestinationUrl31Tag = value; } }
        private bool subdestinationUrl32Changed { get { return isSubdestinationUrl32; } set { isSubdestinationUrl32 = value; } }
        private bool _SubdestinationUrl32BackupModified { get { return isSubdestinationUrl32Backup; } set { isSubdestinationUrl32Backup = value; } }
        private bool _SubdestinationUrl32TagModified { get { return isSubdestinationUrl32Tag; } set { isSubdestinationUrl32Tag = value; } }
        private bool _SubdestinationUrl33Modified { get { return isSubdestinationUrl33; } set { isSubdestinationUrl33 = value; } }
        private bool _SubdestinationUrl33BackupModified { get { return isSubdestinationUrl33Backup; } set { isSubdestinationUrl33Backup = value; } }
        private bool _SubdestinationUrl33TagModified { get { return isSubdestinationUrl33Tag; } set { isSubdestinationUrl33Tag = value; } }
        private bool _TagModified { get { return isTag; } set { isTag = value; } }
        private bool _TagBackupModified { get { return isTagBackup; } set { isTagBackup = value; } }
        private bool _TitleModified { get { return isTitle; } set { isTitle = value; } }
        private bool _TitleBackupModified { get { return isTitleBackup; } set { isTitleBackup = value; } }
        private bool _TitleTagModified { get { return isTitleTag; } set { isTitleTag = value; } }
        private bool _UpdatetimeModified { get { return isUpdateTime; } set { isUpdateTime = value; } }

        /// <summary>
        /// A new creative's first repeat tag: the current time in milliseconds since 1970.
        /// </summary>
        private long GetIdByUnixTime()
        {
            return MyTools.GetDatatimeToJavaCalendarTimeInMillis(DateTime.Now);
        }

        /// <summary>
        /// The tag that marks creatives with the same texts: the hash of all of them.
        /// </summary>
        public long GetRepeatTag()
        {
            return MyTools.GetRepeatTag(Title, Description, Img, ImgUrl, DisplayUrl, DestinationUrl, Label1, Subdescription11, SubdestinationUrl11, Subdescription12, SubdestinationUrl12, Subdescription13, SubdestinationUrl13, Label2, Subdescription21, SubdestinationUrl21, Subdescription22, SubdestinationUrl22, Subdescription23, SubdestinationUrl23, Label3, Subdescription31, SubdestinationUrl31, Subdescription32, SubdestinationUrl32, Subdescription33, SubdestinationUrl33, PhoneNumber, AndroidDownloadAddr, IosDownloadAddr);
        }
    }
}
