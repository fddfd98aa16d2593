/*
 * Holds two ways of writing the fields of the MAdvancedGolden partial class. The Set* methods
 * assign a backing field directly, with no comparison, no change flag and no notification. The
 * properties compare the incoming value with the stored one and, only when they differ, set a
 * matching *Modified flag, store the value and raise PropertyChanged with the property's name.
 * Many columns come as a value, a Backup copy and a ColumnState Tag, and each member writes only
 * its own field. Every method and accessor here is marked NoInlining, so the JIT compiles each as
 * a separate call.
 */
using System;
using Pro.Model.Enum;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Pro.Model.Shenma
{
    public partial class MAdvancedGolden : INotifyPropertyChanged
    {
        /// <summary>
        /// Unlike the other Set* methods, this one goes through the NegativeReason property rather
        /// than a backing field, so whatever that property's setter does also runs here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetNegativeReason(string negativeReason)
        {
            this.NegativeReason = negativeReason;
        }
		/// <summary>
		/// Writes the id field straight away: any long is accepted, including zero or negatives,
		/// and no *Modified flag is touched and no PropertyChanged is raised, so listeners see
		/// nothing.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAdvancedGoldenID(long advancedgoldenid)
		{
		    this._AdvancedGoldenid = advancedgoldenid;
		}
		/// <summary>
		/// The uuid is stored exactly as passed. Null or empty strings are accepted, and nothing
		/// ties it to the numeric id set by SetAdvancedGoldenID.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public void SetAdvancedGoldenUuid(string advancedgoldenuuid)
		{
		    this._AdvancedGoldenuuid = advancedgoldenuuid;
		}
		/// <summary>
		/// First of the Android download trio of value, Backup and Tag. Each of the three methods
		/// writes only its own field, so updating the value leaves the backup copy and the tag as
		/// they were.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetAndroidDownloadAddr(string androiddownloadaddr)
		{
		    this._AndroidDownloadAddr = androiddownloadaddr;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetAndroidDownloadAddrBackup(string androiddownloadaddrbackup)
		{
		    this._AndroidDownloadAddrBackup = androiddownloadaddrbackup;
		}
		/// <summary>
		/// Any ShenmaEnum.ColumnState is stored without a range check. A cast integer outside the
		/// named members would be kept as is.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetAndroidDownloadAddrTag(ShenmaEnum.ColumnState androiddownloadaddrtag)
		{
		    this._AndroidDownloadAddrTag = androiddownloadaddrtag;
		}
		/// <summary>
		/// Stores the DateTime unchanged, Kind included. No conversion to local or UTC time is done
		/// here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetCreateTime(DateTime createtime)
		{
		    this._Createtime = createtime;
		}
		/// <summary>
		/// Description, DescriptionBackup and DescriptionTag form another independent trio, written
		/// directly with no change tracking.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDescription(string description)
		{
		    this._Description = description;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDescriptionBackup(string descriptionbackup)
		{
		    this._DescriptionBackup = descriptionbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDescriptionTag(ShenmaEnum.ColumnState descriptiontag)
		{
		    this._DescriptionTag = descriptiontag;
		}
		/// <summary>
		/// Destination URL trio; the string is not parsed or checked for URL form before it is
		/// stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDestinationUrl(string destinationurl)
		{
		    this._DestinationUrl = destinationurl;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDestinationUrlBackup(string destinationurlbackup)
		{
		    this._DestinationUrlBackup = destinationurlbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDestinationUrlTag(ShenmaEnum.ColumnState destinationurltag)
		{
		    this._DestinationUrlTag = destinationurltag;
		}
		/// <summary>
		/// Display URL trio, stored separately from the destination URL. Setting one does not copy
		/// or derive the other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDisplayUrl(string displayurl)
		{
		    this._DisplayUrl = displayurl;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDisplayUrlBackup(string displayurlbackup)
		{
		    this._DisplayUrlBackup = displayurlbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetDisplayUrlTag(ShenmaEnum.ColumnState displayurltag)
		{
		    this._DisplayUrlTag = displayurltag;
		}
		/// <summary>
		/// Group id and group uuid are set by separate calls, and nothing here checks that the two
		/// refer to the same group.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetGroupID(long groupid)
		{
		    this._Groupid = groupid;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetGroupuuid(string groupuuid)
		{
		    this._Groupuuid = groupuuid;
		}
		/// <summary>
		/// Img and ImgUrl (below) are two distinct trios with their own backup and tag fields.
		/// Writing one never affects the other.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetImg(string img)
		{
		    this._Img = img;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetImgBackup(string imgbackup)
		{
		    this._ImgBackup = imgbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetImgTag(ShenmaEnum.ColumnState imgtag)
		{
		    this._ImgTag = imgtag;
		}
		/// <summary>
		/// ImgUrl trio, written directly like the rest, so no listener is told of the change.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetImgUrl(string imgurl)
		{
		    this._ImgUrl = imgurl;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetImgUrlBackup(string imgurlbackup)
		{
		    this._ImgUrlBackup = imgurlbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetImgUrlTag(ShenmaEnum.ColumnState imgurltag)
		{
		    this._ImgUrlTag = imgurltag;
		}
		/// <summary>
		/// iOS download trio, kept apart from the Android fields above. Each platform's value,
		/// backup and tag are set on their own.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetIosDownloadAddr(string iosdownloadaddr)
		{
		    this._IosDownloadAddr = iosdownloadaddr;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetIosDownloadAddrBackup(string iosdownloadaddrbackup)
		{
		    this._IosDownloadAddrBackup = iosdownloadaddrbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetIosDownloadAddrTag(ShenmaEnum.ColumnState iosdownloadaddrtag)
		{
		    this._IosDownloadAddrTag = iosdownloadaddrtag;
		}
		/// <summary>
		/// Label1 to Label3 each have a value, Backup and Tag setter, nine methods in all,
		/// following the same direct-assignment pattern.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel1(string label1)
		{
		    this._Label1 = label1;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel1Backup(string label1backup)
		{
		    this._Label1Backup = label1backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel1Tag(ShenmaEnum.ColumnState label1tag)
		{
		    this._Label1Tag = label1tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel2(string label2)
		{
		    this._Label2 = label2;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel2Backup(string label2backup)
		{
		    this._Label2Backup = label2backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel2Tag(ShenmaEnum.ColumnState label2tag)
		{
		    this._Label2Tag = label2tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel3(string label3)
		{
		    this._Label3 = label3;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel3Backup(string label3backup)
		{
		    this._Label3Backup = label3backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLabel3Tag(ShenmaEnum.ColumnState label3tag)
		{
		    this._Label3Tag = label3tag;
		}
		/// <summary>
		/// LocalState takes a raw long with no enum and no bounds, so any number is stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetLocalState(long localstate)
		{
		    this._LocalState = localstate;
		}
		/// <summary>
		/// OnlineStatus uses ShenmaEnum.OnlineStatus. This is a different enum from the OnlineType
		/// used by the Tag property further down.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetOnlineStatus(ShenmaEnum.OnlineStatus onlinestatus)
		{
		    this._Onlinestatus = onlinestatus;
		}
		/// <summary>
		/// The pause column uses ShenmaEnum.Status for both value and backup, while its tag uses
		/// ColumnState like the other tags.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPause(ShenmaEnum.Status pause)
		{
		    this._Pause = pause;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPauseBackup(ShenmaEnum.Status pausebackup)
		{
		    this._PauseBackup = pausebackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPauseTag(ShenmaEnum.ColumnState pausetag)
		{
		    this._PauseTag = pausetag;
		}
		/// <summary>
		/// Phone number trio; the string is stored as given with no format check.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPhoneNumber(string phonenumber)
		{
		    this._PhoneNumber = phonenumber;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPhoneNumberBackup(string phonenumberbackup)
		{
		    this._PhoneNumberBackup = phonenumberbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPhoneNumberTag(ShenmaEnum.ColumnState phonenumbertag)
		{
		    this._PhoneNumberTag = phonenumbertag;
		}
		/// <summary>
		/// Plan id and plan uuid, set separately with no cross-check, like the group pair above.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPlanID(long planid)
		{
		    this._Planid = planid;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetPlanuuid(string planuuid)
		{
		    this._Planuuid = planuuid;
		}
		/// <summary>
		/// RClick, RCost, RCpc, RCtr and RImpression are written independently. Nothing here
		/// computes cost per click or click rate from clicks and impressions.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRClick(long rclick)
		{
		    this._RClick = rclick;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRCost(double rcost)
		{
		    this._RCost = rcost;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRCpc(double rcpc)
		{
		    this._RCpc = rcpc;
		}
		/// <summary>
		/// RCtr takes a long while RCost and RCpc take doubles, so a caller holding a fractional
		/// rate must convert it before calling, which drops the fractional part.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRCtr(long rctr)
		{
		    this._RCtr = rctr;
		}
		/// <summary>
		/// RepeatTag and its backup are plain longs. This pair has no ColumnState tag setter.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRepeatTag(long repeattag)
		{
		    this._RepeatTag = repeattag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRepeatTagBackup(long repeattagbackup)
		{
		    this._RepeatTagBackup = repeattagbackup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetRImpression(long rimpression)
		{
		    this._RImpression = rimpression;
		}
		/// <summary>
		/// The Subdescription setters cover nine slots named 11 to 33, each with value, Backup and
		/// Tag. That makes twenty-seven methods writing separate fields.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription11(string subdescription11)
		{
		    this._Subdescription11 = subdescription11;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription11Backup(string subdescription11backup)
		{
		    this._Subdescription11Backup = subdescription11backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription11Tag(ShenmaEnum.ColumnState subdescription11tag)
		{
		    this._Subdescription11Tag = subdescription11tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription12(string subdescription12)
		{
		    this._Subdescription12 = subdescription12;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription12Backup(string subdescription12backup)
		{
		    this._Subdescription12Backup = subdescription12backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription12Tag(ShenmaEnum.ColumnState subdescription12tag)
		{
		    this._Subdescription12Tag = subdescription12tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription13(string subdescription13)
		{
		    this._Subdescription13 = subdescription13;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription13Backup(string subdescription13backup)
		{
		    this._Subdescription13Backup = subdescription13backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription13Tag(ShenmaEnum.ColumnState subdescription13tag)
		{
		    this._Subdescription13Tag = subdescription13tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription21(string subdescription21)
		{
		    this._Subdescription21 = subdescription21;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription21Backup(string subdescription21backup)
		{
		    this._Subdescription21Backup = subdescription21backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription21Tag(ShenmaEnum.ColumnState subdescription21tag)
		{
		    this._Subdescription21Tag = subdescription21tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription22(string subdescription22)
		{
		    this._Subdescription22 = subdescription22;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription22Backup(string subdescription22backup)
		{
		    this._Subdescription22Backup = subdescription22backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription22Tag(ShenmaEnum.ColumnState subdescription22tag)
		{
		    this._Subdescription22Tag = subdescription22tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription23(string subdescription23)
		{
		    this._Subdescription23 = subdescription23;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription23Backup(string subdescription23backup)
		{
		    this._Subdescription23Backup = subdescription23backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription23Tag(ShenmaEnum.ColumnState subdescription23tag)
		{
		    this._Subdescription23Tag = subdescription23tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription31(string subdescription31)
		{
		    this._Subdescription31 = subdescription31;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription31Backup(string subdescription31backup)
		{
		    this._Subdescription31Backup = subdescription31backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription31Tag(ShenmaEnum.ColumnState subdescription31tag)
		{
		    this._Subdescription31Tag = subdescription31tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription32(string subdescription32)
		{
		    this._Subdescription32 = subdescription32;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription32Backup(string subdescription32backup)
		{
		    this._Subdescription32Backup = subdescription32backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription32Tag(ShenmaEnum.ColumnState subdescription32tag)
		{
		    this._Subdescription32Tag = subdescription32tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription33(string subdescription33)
		{
		    this._Subdescription33 = subdescription33;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription33Backup(string subdescription33backup)
		{
		    this._Subdescription33Backup = subdescription33backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdescription33Tag(ShenmaEnum.ColumnState subdescription33tag)
		{
		    this._Subdescription33Tag = subdescription33tag;
		}
		/// <summary>
		/// The SubdestinationUrl setters cover slots 11, 12, 13 and 21 here, each with value,
		/// Backup and Tag, using the same direct assignment with no change tracking.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl11(string subdestinationurl11)
		{
		    this._SubdestinationUrl11 = subdestinationurl11;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl11Backup(string subdestinationurl11backup)
		{
		    this._SubdestinationUrl11Backup = subdestinationurl11backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl11Tag(ShenmaEnum.ColumnState subdestinationurl11tag)
		{
		    this._SubdestinationUrl11Tag = subdestinationurl11tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl12(string subdestinationurl12)
		{
		    this._SubdestinationUrl12 = subdestinationurl12;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl12Backup(string subdestinationurl12backup)
		{
		    this._SubdestinationUrl12Backup = subdestinationurl12backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl12Tag(ShenmaEnum.ColumnState subdestinationurl12tag)
		{
		    this._SubdestinationUrl12Tag = subdestinationurl12tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl13(string subdestinationurl13)
		{
		    this._SubdestinationUrl13 = subdestinationurl13;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl13Backup(string subdestinationurl13backup)
		{
		    this._SubdestinationUrl13Backup = subdestinationurl13backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl13Tag(ShenmaEnum.ColumnState subdestinationurl13tag)
		{
		    this._SubdestinationUrl13Tag = subdestinationurl13tag;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl21(string subdestinationurl21)
		{
		    this._SubdestinationUrl21 = subdestinationurl21;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl21Backup(string subdestinationurl21backup)
		{
		    this._SubdestinationUrl21Backup = subdestinationurl21backup;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		public  void SetSubdestinationUrl21Tag(ShenmaEnum.ColumnState subdestinationurl21tag)
		{
		    this._SubdestinationUrl21Tag = subdestinationurl21tag;
		}
        /// <summary>
        /// From here on, members are change-tracking properties, unlike the Set* methods. Assigning
        /// through a property sets a *Modified flag and notifies listeners, while the Set* methods
        /// do neither.
        /// </summary>
        public string SubdestinationUrl32Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SubdestinationUrl32Backup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // String != compares contents, not references. Assigning "x" over an equal "x"
                // does nothing, null over null does nothing, and null over "" counts as a change.
                if (value != this._SubdestinationUrl32Backup)
                {
                    // The flag is raised before the field and the event, so a handler sees both
                    // the new value and the flag already set. Nothing in this file resets it to
                    // false.
                    _SubdestinationUrl32BackupModified = true;
                    this._SubdestinationUrl32Backup = value;
                    // Raised only after the field holds the new value, so handlers that read
                    // SubdestinationUrl32Backup get the updated string. The literal must match the
                    // property name for name-based listeners.
                    NotifyPropertyChanged("SubdestinationUrl32Backup");
                }
            }
        }
        public ShenmaEnum.ColumnState SubdestinationUrl32Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SubdestinationUrl32Tag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Enum comparison uses the underlying numeric values, so re-assigning the current
                // ColumnState fires no event and leaves the flag alone.
                if (value != this._SubdestinationUrl32Tag)
                {
                    _SubdestinationUrl32TagModified = true;
                    this._SubdestinationUrl32Tag = value;
                    NotifyPropertyChanged("SubdestinationUrl32Tag");
                }
            }
        }
        public string SubdestinationUrl33
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SubdestinationUrl33;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Same compare, flag, store, notify order as the other properties. Once the flag
                // is true, a later assignment of an equal value leaves it true.
                if (value != this._SubdestinationUrl33)
                {
                    _SubdestinationUrl33Modified = true;
                    this._SubdestinationUrl33 = value;
                    NotifyPropertyChanged("SubdestinationUrl33");
                }
            }
        }
        public string SubdestinationUrl33Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SubdestinationUrl33Backup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // A second assignment of the same backup string is ignored. Only the first real
                // change raises the flag and the event.
                if (value != this._SubdestinationUrl33Backup)
                {
                    _SubdestinationUrl33BackupModified = true;
                    this._SubdestinationUrl33Backup = value;
                    NotifyPropertyChanged("SubdestinationUrl33Backup");
                }
            }
        }
        public ShenmaEnum.ColumnState SubdestinationUrl33Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _SubdestinationUrl33Tag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Tag properties for slot 33 follow the enum comparison rule above, so any
                // distinct ColumnState value counts as a change.
                if (value != this._SubdestinationUrl33Tag)
                {
                    _SubdestinationUrl33TagModified = true;
                    this._SubdestinationUrl33Tag = value;
                    NotifyPropertyChanged("SubdestinationUrl33Tag");
                }
            }
        }
        /// <summary>
        /// This Tag is a ShenmaEnum.OnlineType, separate from the ColumnState tags that belong to
        /// individual columns.
        /// </summary>
        public ShenmaEnum.OnlineType Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Tag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Example: with _Tag holding value A, assigning A returns at once, while assigning
                // B sets _TagModified, stores B and raises a single "Tag" event.
                if (value != this._Tag)
                {
                    _TagModified = true;
                    this._Tag = value;
                    NotifyPropertyChanged("Tag");
                }
            }
        }
        public ShenmaEnum.OnlineType TagBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _TagBackup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // TagBackup tracks its own flag. Changing Tag does not mark TagBackup as modified,
                // and the reverse is also true.
                if (value != this._TagBackup)
                {
                    _TagBackupModified = true;
                    this._TagBackup = value;
                    NotifyPropertyChanged("TagBackup");
                }
            }
        }
        public string Title
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Title;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Example: Title holds "a". Assigning "a" changes nothing. Assigning "b" sets
                // _TitleModified, stores "b" and raises "Title" once, and assigning "b" again does
                // nothing.
                if (value != this._Title)
                {
                    _TitleModified = true;
                    this._Title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }
        public string TitleBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _TitleBackup;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // TitleBackup is compared and flagged on its own. Editing Title never writes or
                // flags the backup.
                if (value != this._TitleBackup)
                {
                    _TitleBackupModified = true;
                    this._TitleBackup = value;
                    NotifyPropertyChanged("TitleBackup");
                }
            }
        }
        public ShenmaEnum.ColumnState TitleTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _TitleTag;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // Only a differing ColumnState marks TitleTag as modified, so writing the same tag
                // back is invisible to listeners.
                if (value != this._TitleTag)
                {
                    _TitleTagModified = true;
                    this._TitleTag = value;
                    NotifyPropertyChanged("TitleTag");
                }
            }
        }
        public DateTime UpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Updatetime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
			set
            {
                // DateTime != compares ticks only and ignores Kind. A value with the same ticks
                // but a different Kind is treated as unchanged, so the flag stays as it was and no
                // event fires.
                if (value != this._Updatetime)
                {
                    _UpdatetimeModified = true;
                    this._Updatetime = value;
                    // The event name is "UpdateTime", matching the property, even though the
                    // backing field and flag are spelled _Updatetime.
                    NotifyPropertyChanged("UpdateTime");
                }
            }
        }
    }
}
