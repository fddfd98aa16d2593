/*
 * Gives MAdvancedGolden three things: setters that write backing fields directly, a
 * member-by-member copy from another instance, and an initializer for a brand-new record. The Set
 * methods assign fields, while Copy assigns through the public properties, so any logic in those
 * property setters runs during a copy but not during a Set call. Create first fills the current
 * values and only then copies each one into its matching Backup field. A freshly created record
 * therefore starts with every current value equal to its backup, its tag set to Add and all report
 * figures at zero.
 */
using System;
using Pro.Model.Enum;

namespace Pro.Model.Shenma
{
    using Common = Pro.Common;

    public partial class MAdvancedGolden:System.ComponentModel.INotifyPropertyChanged
    {
        /// <summary>
        /// Writes the value straight into the backing field and skips the SubdestinationUrl22
        /// property. Every Set method here is a single unchecked assignment, so a null argument is
        /// stored as given.
        /// </summary>
        public void SetSubdestinationUrl22(string subdestinationurl22)
        {
            subdestinationUrl22 = subdestinationurl22;
        }

        /// <summary>
        /// Writes only the backup copy and leaves the current value in subdestinationUrl22
        /// untouched, so after this call the current and backup values may differ.
        /// </summary>
        public void SetSubdestinationUrl22Backup(string subdestinationurl22backup)
        {
            subdestinationUrl22Backup = subdestinationurl22backup;
        }

        /// <summary>
        /// Sets the ColumnState on its own. Nothing checks it against the current or backup value
        /// of the same column.
        /// </summary>
        public void SetSubdestinationUrl22Tag(ShenmaEnum.ColumnState subdestinationurl22tag)
        {
            subdestinationUrl22Tag = subdestinationurl22tag;
        }

        public void SetSubdestinationUrl23(string subdestinationurl23)
        {
            subdestinationUrl23 = subdestinationurl23;
        }

        public void SetSubdestinationUrl23Backup(string subdestinationurl23backup)
        {
            subdestinationUrl23Backup = subdestinationurl23backup;
        }

        public void SetSubdestinationUrl23Tag(ShenmaEnum.ColumnState subdestinationurl23tag)
        {
            subdestinationUrl23Tag = subdestinationurl23tag;
        }

        public void SetSubdestinationUrl31(string subdestinationurl31)
        {
            subdestinationUrl31 = subdestinationurl31;
        }

        public void SetSubdestinationUrl31Backup(string subdestinationurl31backup)
        {
            subdestinationUrl31Backup = subdestinationurl31backup;
        }

        public void SetSubdestinationUrl31Tag(ShenmaEnum.ColumnState subdestinationurl31tag)
        {
            subdestinationUrl31Tag = subdestinationurl31tag;
        }

        public void SetSubdestinationUrl32(string subdestinationurl32)
        {
            subdestinationUrl32 = subdestinationurl32;
        }

        public void SetSubdestinationUrl32Backup(string subdestinationurl32backup)
        {
            // Writes _SubdestinationUrl32Backup, the same field Create fills from
            // subdestinationUrl32. A value set here is overwritten if Create runs afterwards.
            _SubdestinationUrl32Backup = subdestinationurl32backup;
        }

        public void SetSubdestinationUrl32Tag(ShenmaEnum.ColumnState subdestinationurl32tag)
        {
            _SubdestinationUrl32Tag = subdestinationurl32tag;
        }

        public void SetSubdestinationUrl33(string subdestinationurl33)
        {
            _SubdestinationUrl33 = subdestinationurl33;
        }

        public void SetSubdestinationUrl33Backup(string subdestinationurl33backup)
        {
            _SubdestinationUrl33Backup = subdestinationurl33backup;
        }

        public void SetSubdestinationUrl33Tag(ShenmaEnum.ColumnState subdestinationurl33tag)
        {
            _SubdestinationUrl33Tag = subdestinationurl33tag;
        }

        /// <summary>
        /// Changes the OnlineType tag without touching _TagBackup. Create sets both to Add, and
        /// this pair of setters lets them move apart.
        /// </summary>
        public void SetTag(ShenmaEnum.OnlineType tag)
        {
            _Tag = tag;
        }

        public void SetTagBackup(ShenmaEnum.OnlineType tagbackup)
        {
            _TagBackup = tagbackup;
        }

        public void SetTitle(string title)
        {
            _Title = title;
        }

        public void SetTitleBackup(string titlebackup)
        {
            _TitleBackup = titlebackup;
        }

        public void SetTitleTag(ShenmaEnum.ColumnState titletag)
        {
            _TitleTag = titletag;
        }

        /// <summary>
        /// Stores the given time as is. None of the other Set methods refresh _Updatetime, so a
        /// change made through them leaves the update time where it was.
        /// </summary>
        public void SetUpdateTime(DateTime updatetime)
        {
            _Updatetime = updatetime;
        }

        /// <summary>
        /// 拷贝
        /// </summary>
        public void Copy(MAdvancedGolden model)
        {
            // A null source is ignored: the method returns at once, leaving this instance
            // unchanged and throwing nothing.
            if (model == null) return;
            // Identity and parent keys are copied too. Afterwards this instance carries the same
            // uuid, ID, plan and group as the source; it is not a new record that happens to share
            // its content.
            AdvancedGoldenUuid = model.AdvancedGoldenUuid;
            AdvancedGoldenID = model.AdvancedGoldenID;
            Planuuid = model.Planuuid;
            PlanID = model.PlanID;
            Groupuuid = model.Groupuuid;
            GroupID = model.GroupID;
            PauseTag = model.PauseTag;
            Pause = model.Pause;
            PauseBackup = model.PauseBackup;
            Tag = model.Tag;
            TagBackup = model.TagBackup;
            RepeatTag = model.RepeatTag;
            RepeatTagBackup = model.RepeatTagBackup;
            OnlineStatus = model.OnlineStatus;
            LocalState = model.LocalState;

            // Current content values, copied in the same group order used for the tags and backups
            // below.
            Title = model.Title;
            Description = model.Description;
            Img = model.Img;
            ImgUrl = model.ImgUrl;
            DisplayUrl = model.DisplayUrl;
            DestinationUrl = model.DestinationUrl;
            Label1 = model.Label1;
            Subdescription11 = model.Subdescription11;
            SubdestinationUrl11 = model.SubdestinationUrl11;
            Subdescription12 = model.Subdescription12;
            SubdestinationUrl12 = model.SubdestinationUrl12;
            Subdescription13 = model.Subdescription13;
            SubdestinationUrl13 = model.SubdestinationUrl13;
            Label2 = model.Label2;
            Subdescription21 = model.Subdescription21;
            SubdestinationUrl21 = model.SubdestinationUrl21;
            Subdescription22 = model.Subdescription22;
            SubdestinationUrl22 = model.SubdestinationUrl22;
            Subdescription23 = model.Subdescription23;
            SubdestinationUrl23 = model.SubdestinationUrl23;
            Label3 = model.Label3;
            Subdescription31 = model.Subdescription31;
            SubdestinationUrl31 = model.SubdestinationUrl31;
            Subdescription32 = model.Subdescription32;
            SubdestinationUrl32 = model.SubdestinationUrl32;
            Subdescription33 = model.Subdescription33;
            SubdestinationUrl33 = model.SubdestinationUrl33;
            PhoneNumber = model.PhoneNumber;
            AndroidDownloadAddr = model.AndroidDownloadAddr;
            IosDownloadAddr = model.IosDownloadAddr;

            // Per-column states are a separate block from the values they belong to. Both blocks
            // are needed for the copy to carry each column's ColumnState along with its value.
            TitleTag = model.TitleTag;
            DescriptionTag = model.DescriptionTag;
            ImgTag = model.ImgTag;
            ImgUrlTag = model.ImgUrlTag;
            DisplayUrlTag = model.DisplayUrlTag;
            DestinationUrlTag = model.DestinationUrlTag;
            Label1Tag = model.Label1Tag;
            Subdescription11Tag = model.Subdescription11Tag;
            SubdestinationUrl11Tag = model.SubdestinationUrl11Tag;
            Subdescription12Tag = model.Subdescription12Tag;
            SubdestinationUrl12Tag = model.SubdestinationUrl12Tag;
            Subdescription13Tag = model.Subdescription13Tag;
            SubdestinationUrl13Tag = model.SubdestinationUrl13Tag;
            Label2Tag = model.Label2Tag;
            Subdescription21Tag = model.Subdescription21Tag;
            SubdestinationUrl21Tag = model.SubdestinationUrl21Tag;
            Subdescription22Tag = model.Subdescription22Tag;
            SubdestinationUrl22Tag = model.SubdestinationUrl22Tag;
            Subdescription23Tag = model.Subdescription23Tag;
            SubdestinationUrl23Tag = model.SubdestinationUrl23Tag;
            Label3Tag = model.Label3Tag;
            Subdescription31Tag = model.Subdescription31Tag;
            SubdestinationUrl31Tag = model.SubdestinationUrl31Tag;
            Subdescription32Tag = model.Subdescription32Tag;
            SubdestinationUrl32Tag = model.SubdestinationUrl32Tag;
            Subdescription33Tag = model.Subdescription33Tag;
            SubdestinationUrl33Tag = model.SubdestinationUrl33Tag;
            PhoneNumberTag = model.PhoneNumberTag;
            AndroidDownloadAddrTag = model.AndroidDownloadAddrTag;
            IosDownloadAddrTag = model.IosDownloadAddrTag;

            // Backup values are copied as well, so the copy keeps the source's saved values. Its
            // own earlier backups are not kept, and the copied content is not taken as a new
            // baseline.
            TitleBackup = model.TitleBackup;
            DescriptionBackup = model.DescriptionBackup;
            ImgBackup = model.ImgBackup;
            ImgUrlBackup = model.ImgUrlBackup;
            DisplayUrlBackup = model.DisplayUrlBackup;
            DestinationUrlBackup = model.DestinationUrlBackup;
            Label1Backup = model.Label1Backup;
            Subdescription11Backup = model.Subdescription11Backup;
            SubdestinationUrl11Backup = model.SubdestinationUrl11Backup;
            Subdescription12Backup = model.Subdescription12Backup;
            SubdestinationUrl12Backup = model.SubdestinationUrl12Backup;
            Subdescription13Backup = model.Subdescription13Backup;
            SubdestinationUrl13Backup = model.SubdestinationUrl13Backup;
            Label2Backup = model.Label2Backup;
            Subdescription21Backup = model.Subdescription21Backup;
            SubdestinationUrl21Backup = model.SubdestinationUrl21Backup;
            Subdescription22Backup = model.Subdescription22Backup;
            SubdestinationUrl22Backup = model.SubdestinationUrl22Backup;
            Subdescription23Backup = model.Subdescription23Backup;
            SubdestinationUrl23Backup = model.SubdestinationUrl23Backup;
            Label3Backup = model.Label3Backup;
            Subdescription31Backup = model.Subdescription31Backup;
            SubdestinationUrl31Backup = model.SubdestinationUrl31Backup;
            Subdescription32Backup = model.Subdescription32Backup;
            SubdestinationUrl32Backup = model.SubdestinationUrl32Backup;
            Subdescription33Backup = model.Subdescription33Backup;
            SubdestinationUrl33Backup = model.SubdestinationUrl33Backup;
            PhoneNumberBackup = model.PhoneNumberBackup;
            AndroidDownloadAddrBackup = model.AndroidDownloadAddrBackup;
            IosDownloadAddrBackup = model.IosDownloadAddrBackup;

            // Report figures are copied as they stand and are not recomputed from the copied
            // content.
            RCtr = model.RCtr;
            RImpression = model.RImpression;
            RClick = model.RClick;
            RCpc = model.RCpc;
            RCost = model.RCost;

            // Times come from the source and are not refreshed, so CreateTime and UpdateTime of
            // the copy match the source exactly.
            CreateTime = model.CreateTime;
            UpdateTime = model.UpdateTime;

            NegativeReason = model.NegativeReason;
        }

        /// <summary>
        /// 创建
        /// </summary>
        public void Create(string planuuid, long planid, string groupuuid, long groupid, ShenmaEnum.Status pause)
        {
            //生成uuid
            advancedGoldenUuid = Common.MyTools.NewGuid();
            // The numeric ID starts at 0 while the uuid above is freshly generated. For example,
            // Create("p", 12, "g", 34, pause) yields advancedGoldenID 0, planuuid "p", planID 12,
            // groupuuid "g" and groupID 34 on a new uuid.
            advancedGoldenID = 0;
            this.planuuid = planuuid;
            planID = planid;
            this.groupuuid = groupuuid;
            groupID = groupid;
            this.pause = pause;
            //基本属性
            _Title = string.Empty;
            // Every content field starts as an empty string, not null, so the backup block below
            // copies empty strings too.
            description = string.Empty;
            img = string.Empty;
            imgUrl = string.Empty;
            displayUrl = string.Empty;
            destinationUrl = string.Empty;
            label1 = string.Empty;
            subdescription11 = string.Empty;
            subdestinationUrl11 = string.Empty;
            subdescription12 = string.Empty;
            subdestinationUrl12 = string.Empty;
            subdescription13 = string.Empty;
            subdestinationUrl13 = string.Empty;
            label2 = string.Empty;
            subdescription21 = string.Empty;
            subdestinationUrl21 = string.Empty;
            subdescription22 = string.Empty;
            subdestinationUrl22 = string.Empty;
            subdescription23 = string.Empty;
            subdestinationUrl23 = string.Empty;
            label3 = string.Empty;
            subdescription31 = string.Empty;
            subdestinationUrl31 = string.Empty;
            subdescription32 = string.Empty;
            subdestinationUrl32 = string.Empty;
            subdescription33 = string.Empty;
            _SubdestinationUrl33 = string.Empty;
            phoneNumber = string.Empty;
            androidDownloadAddr = string.Empty;
            iosDownloadAddr = string.Empty;

            // pauseBackup reads this.pause, which was set from the parameter above, so this line
            // must stay after that assignment. Likewise, _TagBackup copies _Tag only after _Tag
            // has been set to Add.
            pauseBackup = this.pause;
            _Tag = ShenmaEnum.OnlineType.Add;
            _TagBackup = _Tag;
            // A new record starts with the Effective online status and a local state of 0,
            // whatever the source of the plan or group.
            onlineStatus = ShenmaEnum.OnlineStatus.Shenma_AdvancedGolden_Effective;
            localState = 0;

            // Each backup copies the current field that was just emptied above, so current and
            // backup start equal. Moving this block above the content block would copy whatever
            // those fields held before Create ran.
            _TitleBackup = _Title;
            descriptionBackup = description;
            imgBackup = img;
            imgUrlBackup = imgUrl;
            displayUrlBackup = displayUrl;
            destinationUrlBackup = destinationUrl;
            label1Backup = label1;
            subdescription11Backup = subdescription11;
            subdestinationUrl11Backup = subdestinationUrl11;
            subdescription12Backup = subdescription12;
            subdestinationUrl12Backup = subdestinationUrl12;
            subdescription13Backup = subdescription13;
            subdestinationUrl13Backup = subdestinationUrl13;
            label2Backup = label2;
            subdescription21Backup = subdescription21;
            subdestinationUrl21Backup = subdestinationUrl21;
            subdescription22Backup = subdescription22;
            subdestinationUrl22Backup = subdestinationUrl22;
            subdescription23Backup = subdescription23;
            subdestinationUrl23Backup = subdestinationUrl23;
            label3Backup = label3;
            subdescription31Backup = subdescription31;
            subdestinationUrl31Backup = subdestinationUrl31;
            subdescription32Backup = subdescription32;
            _SubdestinationUrl32Backup = subdestinationUrl32;
            subdescription33Backup = subdescription33;
            _SubdestinationUrl33Backup = _SubdestinationUrl33;
            phoneNumberBackup = phoneNumber;
            androidDownloadAddrBackup = androidDownloadAddr;
            iosDownloadAddrBackup = iosDownloadAddr;

            // All report figures start at zero for a new record.
            rCtr = 0;
            rImpression = 0;
            rClick = 0;
            rCpc = 0;
            rCost = 0;

            // Creation and update times are both read from Common.MyTools.CurrentDateTime through
            // two separate calls.
            createTime = Common.MyTools.CurrentDateTime();
            _Updatetime = Common.MyTools.CurrentDateTime();

            //特殊属性
            repeatTag = GetIdByUnixTime();
            // repeatTagBackup is set from repeatTag after GetIdByUnixTime runs, so both hold the
            // same generated value. The per-column ColumnState tags and NegativeReason are not
            // assigned anywhere in Create and keep whatever the instance already held.
            repeatTagBackup = repeatTag;
        }
    }
}
