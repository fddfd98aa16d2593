/*
 * Holds one record of several dozen values, each in a private field next to a bool flag that
 * records whether the value has been changed through its setter since the flag was last cleared.
 * Each value setter compares the incoming value with the stored one. Only when they differ does it
 * set the flag to true, store the value and pass the property's name to NotifyPropertyChanged; an
 * equal assignment does nothing at all. The flag properties read and write their bool directly,
 * with no comparison and no notification, so a caller can clear them and later see which values
 * were assigned something different. Many values come in groups of a value, a Backup value and a
 * Tag of type ColumnState, but no member here copies, checks or links the members of a group.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using static Pro.Model.Enum.ShenmaEnum;

namespace Pro.Model.Shenma
{

    public partial class MAdvancedGolden : INotifyPropertyChanged
    {

        #region identifier

        /// <summary>
        /// Starts false on a new instance. Only the AdvancedGoldenID setter switches it to true,
        /// and only when a value different from the stored one arrives. The class never clears it,
        /// so it stays true until a caller writes false through IsAdvancedGoldenID.
        /// </summary>
        private bool isAdvancedGoldenID;

        private long advancedGoldenID;

        /// <summary>
        /// Plain access to the flag: its setter skips both the equality test and
        /// NotifyPropertyChanged. Writing false clears the changed mark without touching
        /// AdvancedGoldenID. Writing true marks it changed although the value did not move, and no
        /// change notice goes out.
        /// </summary>
        public bool IsAdvancedGoldenID
        {
            // NoInlining tells the JIT to compile this getter as a method of its own instead of
            // copying the field read into each caller, so every read of the flag is a real call.
            // All accessors in this class carry the same attribute.
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAdvancedGoldenID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isAdvancedGoldenID = value; }
        }

        /// <summary>
        /// A long field starts at 0. On a new instance, assigning 0 fails the test below, so
        /// IsAdvancedGoldenID stays false and nothing is announced; an explicit 0 cannot be told
        /// apart from a value never assigned.
        /// </summary>
        public long AdvancedGoldenID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return advancedGoldenID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only a differing value gets through. Example: stored 5, assign 7 → flag true,
                // field 7, one notification for "AdvancedGoldenID". Assign 7 again → the test
                // fails and neither the flag nor a notification is touched.
                if (value != advancedGoldenID)
                {
                    // The flag is written before the field, and both before the notification.
                    // Anything run from NotifyPropertyChanged therefore already sees
                    // IsAdvancedGoldenID as true together with the new number. If that call
                    // throws, flag and field have already been updated.
                    isAdvancedGoldenID = true;
                    advancedGoldenID = value;
                    // The property name is passed as a string literal that must match the property
                    // exactly, including case. Renaming the property without changing this literal
                    // would announce the change under the old name.
                    NotifyPropertyChanged("AdvancedGoldenID");
                }
            }
        }

        private bool isAdvancedGoldenUuid;

        private string advancedGoldenUuid;

        public bool IsAdvancedGoldenUuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAdvancedGoldenUuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isAdvancedGoldenUuid = value; }
        }

        /// <summary>
        /// string != compares characters ordinally rather than references. A different string
        /// object holding the same text is no change. Text that differs only in letter case is a
        /// change, so it is flagged and announced.
        /// </summary>
        public string AdvancedGoldenUuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return advancedGoldenUuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The field starts null, so assigning null to a new instance is a no-op. Assigning
                // "" is a change, because null and the empty string are unequal;
                // IsAdvancedGoldenUuid then turns true although the value is empty.
                if (value != advancedGoldenUuid)
                {
                    isAdvancedGoldenUuid = true;
                    advancedGoldenUuid = value;
                    NotifyPropertyChanged("AdvancedGoldenUuid");
                }
            }
        }


        #endregion


        #region item

        /// <summary>
        /// Once true, this flag does not go back by itself. If AndroidDownloadAddr goes from null
        /// to "a" and back to null, the test passes both times, two notifications go out, and the
        /// flag ends true although the value is what it was at the start.
        /// </summary>
        private bool isAndroidDownloadAddr;

        private string androidDownloadAddr;

        public bool IsAndroidDownloadAddr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAndroidDownloadAddr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isAndroidDownloadAddr = value; }
        }

        /// <summary>
        /// Whitespace counts like any other character, so " a" and "a" differ. A stray leading or
        /// trailing space alone is enough to flag and announce AndroidDownloadAddr.
        /// </summary>
        public string AndroidDownloadAddr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return androidDownloadAddr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != androidDownloadAddr)
                {
                    isAndroidDownloadAddr = true;
                    androidDownloadAddr = value;
                    NotifyPropertyChanged("AndroidDownloadAddr");
                }
            }
        }

        /// <summary>
        /// Follows only AndroidDownloadAddrBackup's own setter. Assigning AndroidDownloadAddr
        /// leaves this flag alone, and the reverse also holds.
        /// </summary>
        private bool isAndroidDownloadAddrBackup;

        private string androidDownloadAddrBackup;

        public bool IsAndroidDownloadAddrBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAndroidDownloadAddrBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isAndroidDownloadAddrBackup = value; }
        }

        /// <summary>
        /// A separate stored string beside AndroidDownloadAddr. No member of this class copies one
        /// into the other, so keeping the two in step is up to the code that assigns them.
        /// </summary>
        public string AndroidDownloadAddrBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return androidDownloadAddrBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != androidDownloadAddrBackup)
                {
                    isAndroidDownloadAddrBackup = true;
                    androidDownloadAddrBackup = value;
                    NotifyPropertyChanged("AndroidDownloadAddrBackup");
                }
            }
        }

        /// <summary>
        /// Tied to the enum-typed AndroidDownloadAddrTag. It is false on a new instance, true after
        /// the first differing assignment, and cleared only by writing IsAndroidDownloadAddrTag.
        /// </summary>
        private bool isAndroidDownloadAddrTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState androidDownloadAddrTag;

        public bool IsAndroidDownloadAddrTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isAndroidDownloadAddrTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isAndroidDownloadAddrTag = value; }
        }

        /// <summary>
        /// An enum field starts at the value 0 of ColumnState. Assigning that value to a new
        /// instance is therefore a no-op and leaves IsAndroidDownloadAddrTag false, while any other
        /// value is flagged and announced.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState AndroidDownloadAddrTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return androidDownloadAddrTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Enum inequality compares the underlying numbers. A value cast from an integer
                // that names no ColumnState member is still stored, flagged and announced when its
                // number differs from the current one; no range check is made.
                if (value != androidDownloadAddrTag)
                {
                    isAndroidDownloadAddrTag = true;
                    androidDownloadAddrTag = value;
                    NotifyPropertyChanged("AndroidDownloadAddrTag");
                }
            }
        }

        /// <summary>
        /// Reports whether CreateTime went through a differing assignment. Because of how DateTime
        /// compares, a change of Kind alone never sets it.
        /// </summary>
        private bool isCreateTime;

        private DateTime createTime;

        public bool IsCreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isCreateTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isCreateTime = value; }
        }

        /// <summary>
        /// The field starts at DateTime.MinValue. Assigning default(DateTime) or DateTime.MinValue
        /// to a new instance therefore does nothing, and IsCreateTime stays false.
        /// </summary>
        public DateTime CreateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return createTime; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // DateTime inequality compares only the tick count and ignores Kind. Replacing a
                // local time with a UTC time of the same ticks counts as equal: the stored Kind is
                // kept and nothing is flagged or announced. A difference of a single tick, by
                // contrast, is a full change.
                if (value != createTime)
                {
                    isCreateTime = true;
                    createTime = value;
                    NotifyPropertyChanged("CreateTime");
                }
            }
        }

        /// <summary>
        /// A caller that reads this flag and then writes false can later tell whether Description
        /// was assigned a different text in between.
        /// </summary>
        private bool isDescription;

        private string description;

        public bool IsDescription
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDescription; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDescription = value; }
        }

        /// <summary>
        /// The notification goes out after the field is written, so code run from
        /// NotifyPropertyChanged that reads Description sees the new text. If that code assigns yet
        /// another text, this setter runs again inside the first call, and a second notification
        /// goes out before the first returns.
        /// </summary>
        public string Description
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return description; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // No trimming or normalising happens before the test. The text is compared and
                // stored exactly as given, including line breaks and surrounding spaces.
                if (value != description)
                {
                    isDescription = true;
                    description = value;
                    NotifyPropertyChanged("Description");
                }
            }
        }

        /// <summary>
        /// Clearing this flag does not reset what the setter compares against. After
        /// IsDescriptionBackup = false, assigning the text already stored does nothing and the flag
        /// stays false, because the test uses the stored field, not a saved snapshot.
        /// </summary>
        private bool isDescriptionBackup;

        private string descriptionBackup;

        public bool IsDescriptionBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDescriptionBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDescriptionBackup = value; }
        }

        /// <summary>
        /// Stored apart from Description; the two strings may hold anything relative to each other.
        /// The equality test only ever looks at descriptionBackup.
        /// </summary>
        public string DescriptionBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return descriptionBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != descriptionBackup)
                {
                    isDescriptionBackup = true;
                    descriptionBackup = value;
                    NotifyPropertyChanged("DescriptionBackup");
                }
            }
        }

        /// <summary>
        /// The flag and the notifications carry different information. Three differing assignments
        /// of DescriptionTag give three notifications but leave the flag simply true, so the flag
        /// says whether a change happened, not how many.
        /// </summary>
        private bool isDescriptionTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState descriptionTag;

        public bool IsDescriptionTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDescriptionTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDescriptionTag = value; }
        }

        /// <summary>
        /// Setting DescriptionTag has no effect on Description, DescriptionBackup or their flags.
        /// Each of the three keeps its own field, flag and notification name.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState DescriptionTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return descriptionTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != descriptionTag)
                {
                    isDescriptionTag = true;
                    descriptionTag = value;
                    NotifyPropertyChanged("DescriptionTag");
                }
            }
        }

        /// <summary>
        /// Marks changes of DestinationUrl only; its Backup and Tag partners each have a flag of
        /// their own.
        /// </summary>
        private bool isDestinationUrl;

        private string destinationUrl;

        public bool IsDestinationUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDestinationUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDestinationUrl = value; }
        }

        /// <summary>
        /// No format check is made. Any string, well-formed address or not, is stored and announced
        /// as long as it differs from the current text.
        /// </summary>
        public string DestinationUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return destinationUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Example with null: stored "u", assign null → the values differ, so the flag
                // becomes true, the field becomes null and "DestinationUrl" is announced.
                // Assigning null once more is then a no-op.
                if (value != destinationUrl)
                {
                    isDestinationUrl = true;
                    destinationUrl = value;
                    NotifyPropertyChanged("DestinationUrl");
                }
            }
        }

        /// <summary>
        /// Writing true here by hand marks DestinationUrlBackup as changed without any
        /// notification. A reader of the flag then treats the value as changed even though it was
        /// never reassigned.
        /// </summary>
        private bool isDestinationUrlBackup;

        private string destinationUrlBackup;

        public bool IsDestinationUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDestinationUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDestinationUrlBackup = value; }
        }

        /// <summary>
        /// Equality is exact and ignores culture. Texts that look alike but use different Unicode
        /// characters, such as a precomposed accented letter against the same letter followed by a
        /// combining accent, are unequal and count as a change.
        /// </summary>
        public string DestinationUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return destinationUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != destinationUrlBackup)
                {
                    isDestinationUrlBackup = true;
                    destinationUrlBackup = value;
                    NotifyPropertyChanged("DestinationUrlBackup");
                }
            }
        }

        /// <summary>
        /// Tracks only DestinationUrlTag. Assigning DestinationUrl or DestinationUrlBackup never
        /// sets it.
        /// </summary>
        private bool isDestinationUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState destinationUrlTag;

        public bool IsDestinationUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDestinationUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDestinationUrlTag = value; }
        }

        /// <summary>
        /// This setter does not read DestinationUrl or DestinationUrlBackup. The tag can hold any
        /// ColumnState regardless of what those two contain, including when both are null.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState DestinationUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return destinationUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != destinationUrlTag)
                {
                    isDestinationUrlTag = true;
                    destinationUrlTag = value;
                    NotifyPropertyChanged("DestinationUrlTag");
                }
            }
        }

        /// <summary>
        /// Stays false if DisplayUrl is only ever assigned null on a new instance, since the field
        /// already holds null and the test fails.
        /// </summary>
        private bool isDisplayUrl;

        private string displayUrl;

        public bool IsDisplayUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDisplayUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDisplayUrl = value; }
        }

        /// <summary>
        /// Comparison is on raw characters. Values that differ only by a trailing slash, as "ab/"
        /// against "ab", are different and set IsDisplayUrl.
        /// </summary>
        public string DisplayUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return displayUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != displayUrl)
                {
                    isDisplayUrl = true;
                    displayUrl = value;
                    NotifyPropertyChanged("DisplayUrl");
                }
            }
        }

        /// <summary>
        /// Independent of IsDisplayUrl. A caller can find this flag true and IsDisplayUrl false
        /// when only the Backup was given a different value.
        /// </summary>
        private bool isDisplayUrlBackup;

        private string displayUrlBackup;

        public bool IsDisplayUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDisplayUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDisplayUrlBackup = value; }
        }

        /// <summary>
        /// The setters do not care about assignment order. Each one checks and updates only its own
        /// field, so the Backup may be set before the main DisplayUrl, after it, or without it.
        /// </summary>
        public string DisplayUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return displayUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Reassigning the current text, for example when every value is written back in
                // one pass, never gets past this test. Only texts that really differ end up
                // flagged.
                if (value != displayUrlBackup)
                {
                    isDisplayUrlBackup = true;
                    displayUrlBackup = value;
                    NotifyPropertyChanged("DisplayUrlBackup");
                }
            }
        }

        /// <summary>
        /// Changed only through DisplayUrlTag's setter or by a direct write to IsDisplayUrlTag.
        /// </summary>
        private bool isDisplayUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState displayUrlTag;

        public bool IsDisplayUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDisplayUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDisplayUrlTag = value; }
        }

        /// <summary>
        /// The notification name "DisplayUrlTag" differs from "DisplayUrl" and "DisplayUrlBackup",
        /// so a listener that filters by name can tell a tag change from a value change.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState DisplayUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return displayUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != displayUrlTag)
                {
                    isDisplayUrlTag = true;
                    displayUrlTag = value;
                    NotifyPropertyChanged("DisplayUrlTag");
                }
            }
        }

        /// <summary>
        /// No range check applies. Negative numbers and long.MinValue are stored, flagged and
        /// announced like any other differing value.
        /// </summary>
        private bool isGroupID;

        private long groupID;

        public bool IsGroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isGroupID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isGroupID = value; }
        }

        /// <summary>
        /// Example: new instance, GroupID = 0 → no-op. GroupID = -1 → flag true, notification.
        /// GroupID = 0 → differs from -1, so another notification goes out and the flag stays true.
        /// </summary>
        public long GroupID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return groupID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != groupID)
                {
                    isGroupID = true;
                    groupID = value;
                    NotifyPropertyChanged("GroupID");
                }
            }
        }

        /// <summary>
        /// The text is not parsed as a Guid. The same identifier written in upper case, or with
        /// braces, counts as a different value and is flagged.
        /// </summary>
        private bool isGroupuuid;

        private string groupuuid;

        public bool IsGroupuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isGroupuuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isGroupuuid = value; }
        }

        /// <summary>
        /// Set independently of GroupID. Giving one of them a new value does not update or flag the
        /// other.
        /// </summary>
        public string Groupuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return groupuuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != groupuuid)
                {
                    isGroupuuid = true;
                    groupuuid = value;
                    NotifyPropertyChanged("Groupuuid");
                }
            }
        }

        /// <summary>
        /// Strings are immutable, so storing the caller's reference is enough. Later code cannot
        /// alter the stored text through it; only another assignment through the Img setter changes
        /// img.
        /// </summary>
        private bool isImg;

        private string img;

        public bool IsImg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isImg; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isImg = value; }
        }

        /// <summary>
        /// Strings of different length are unequal at once. For equal lengths the characters are
        /// compared, so reassigning a long identical text costs a full scan but still changes
        /// nothing.
        /// </summary>
        public string Img
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return img; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != img)
                {
                    isImg = true;
                    img = value;
                    NotifyPropertyChanged("Img");
                }
            }
        }

        /// <summary>
        /// Remains false while ImgBackup is given only values equal to what it holds. On a new
        /// instance that includes null.
        /// </summary>
        private bool isImgBackup;

        private string imgBackup;

        public bool IsImgBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isImgBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isImgBackup = value; }
        }

        /// <summary>
        /// No relation to Img is enforced. ImgBackup may differ from Img, equal it, or stay null.
        /// </summary>
        public string ImgBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imgBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != imgBackup)
                {
                    isImgBackup = true;
                    imgBackup = value;
                    NotifyPropertyChanged("ImgBackup");
                }
            }
        }

        /// <summary>
        /// Only ImgTag's own setter writes true here; it does not follow Img or ImgBackup.
        /// </summary>
        private bool isImgTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState imgTag;

        public bool IsImgTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isImgTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isImgTag = value; }
        }

        /// <summary>
        /// Example: on a new instance ImgTag holds the 0 value of ColumnState. Assigning another
        /// member flags and announces it; assigning the 0 value back announces again and leaves
        /// IsImgTag true.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState ImgTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imgTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != imgTag)
                {
                    isImgTag = true;
                    imgTag = value;
                    NotifyPropertyChanged("ImgTag");
                }
            }
        }

        /// <summary>
        /// Writing true by hand marks ImgUrl as changed with no notification. Writing false hides
        /// an earlier change from whoever reads the flag next.
        /// </summary>
        private bool isImgUrl;

        private string imgUrl;

        public bool IsImgUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isImgUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isImgUrl = value; }
        }

        /// <summary>
        /// Empty and null are distinct. Going from "" to null, or from null to "", passes the test
        /// each time and sets IsImgUrl.
        /// </summary>
        public string ImgUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imgUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != imgUrl)
                {
                    isImgUrl = true;
                    imgUrl = value;
                    NotifyPropertyChanged("ImgUrl");
                }
            }
        }

        /// <summary>
        /// Holds only a yes/no answer. No earlier value of ImgUrlBackup is kept anywhere in the
        /// class.
        /// </summary>
        private bool isImgUrlBackup;

        private string imgUrlBackup;

        public bool IsImgUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isImgUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isImgUrlBackup = value; }
        }

        /// <summary>
        /// A caller that needs the value ImgUrlBackup replaced must read it before assigning,
        /// because the setter overwrites the field and the notification carries only the name.
        /// </summary>
        public string ImgUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imgUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != imgUrlBackup)
                {
                    isImgUrlBackup = true;
                    imgUrlBackup = value;
                    NotifyPropertyChanged("ImgUrlBackup");
                }
            }
        }

        /// <summary>
        /// False on a new instance, even though ImgUrlTag then already holds the 0 value of
        /// ColumnState; holding a default is not the same as having been assigned.
        /// </summary>
        private bool isImgUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState imgUrlTag;

        public bool IsImgUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isImgUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isImgUrlTag = value; }
        }

        /// <summary>
        /// Reading ImgUrlTag has no side effects. Only its setter, and a direct write to
        /// IsImgUrlTag, can change the flag.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState ImgUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return imgUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != imgUrlTag)
                {
                    isImgUrlTag = true;
                    imgUrlTag = value;
                    NotifyPropertyChanged("ImgUrlTag");
                }
            }
        }

        /// <summary>
        /// Stays true after any differing assignment to IosDownloadAddr, however many later
        /// assignments repeat the same text.
        /// </summary>
        private bool isIosDownloadAddr;

        private string iosDownloadAddr;

        public bool IsIosDownloadAddr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isIosDownloadAddr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isIosDownloadAddr = value; }
        }

        /// <summary>
        /// A notification for "IosDownloadAddr" goes out once per differing assignment, even when
        /// assignments follow one another with nothing reading in between; the class does no
        /// batching.
        /// </summary>
        public string IosDownloadAddr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return iosDownloadAddr; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The stored string is the only gate. Assigning "x", then "y", then "x" gives
                // three notifications and ends with the same text as after the first.
                if (value != iosDownloadAddr)
                {
                    isIosDownloadAddr = true;
                    iosDownloadAddr = value;
                    NotifyPropertyChanged("IosDownloadAddr");
                }
            }
        }

        /// <summary>
        /// Independent of both IsIosDownloadAddr and IsAndroidDownloadAddrBackup, even though the
        /// three sit in similarly named groups.
        /// </summary>
        private bool isIosDownloadAddrBackup;

        private string iosDownloadAddrBackup;

        public bool IsIosDownloadAddrBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isIosDownloadAddrBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isIosDownloadAddrBackup = value; }
        }

        /// <summary>
        /// None of the download-address setters writes another one's field. Setting
        /// IosDownloadAddrBackup changes only iosDownloadAddrBackup and its own flag.
        /// </summary>
        public string IosDownloadAddrBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return iosDownloadAddrBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != iosDownloadAddrBackup)
                {
                    isIosDownloadAddrBackup = true;
                    iosDownloadAddrBackup = value;
                    NotifyPropertyChanged("IosDownloadAddrBackup");
                }
            }
        }

        /// <summary>
        /// Cleared only from outside the class. A caller resetting flags after handling changes has
        /// to write false to this one as well as to each other flag it cares about.
        /// </summary>
        private bool isIosDownloadAddrTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState iosDownloadAddrTag;

        public bool IsIosDownloadAddrTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isIosDownloadAddrTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isIosDownloadAddrTag = value; }
        }

        /// <summary>
        /// As with the Android tag, assigning the ColumnState already held is a no-op; only a
        /// different underlying number counts.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState IosDownloadAddrTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return iosDownloadAddrTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != iosDownloadAddrTag)
                {
                    isIosDownloadAddrTag = true;
                    iosDownloadAddrTag = value;
                    NotifyPropertyChanged("IosDownloadAddrTag");
                }
            }
        }

        /// <summary>
        /// Turns true only when NegativeReason receives text different from what it holds. Free
        /// text of any length is accepted.
        /// </summary>
        private bool isNegativeReason;

        private string negativeReason;

        public bool IsNegativeReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNegativeReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNegativeReason = value; }
        }

        /// <summary>
        /// The comparison is case-sensitive. Changing only the capitalisation of the reason counts
        /// as a change and sets IsNegativeReason.
        /// </summary>
        public string NegativeReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return negativeReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != negativeReason)
                {
                    isNegativeReason = true;
                    negativeReason = value;
                    NotifyPropertyChanged("NegativeReason");
                }
            }
        }

        /// <summary>
        /// Records changes of NegativeReasonBackup alone; NegativeReason's flag is unaffected.
        /// </summary>
        private bool isNegativeReasonBackup;

        private string negativeReasonBackup;

        public bool IsNegativeReasonBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNegativeReasonBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNegativeReasonBackup = value; }
        }

        /// <summary>
        /// If a caller copies NegativeReasonBackup into NegativeReason, that assignment goes
        /// through NegativeReason's own setter. It is flagged and announced there only when the two
        /// texts differ.
        /// </summary>
        public string NegativeReasonBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return negativeReasonBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != negativeReasonBackup)
                {
                    isNegativeReasonBackup = true;
                    negativeReasonBackup = value;
                    NotifyPropertyChanged("NegativeReasonBackup");
                }
            }
        }

        /// <summary>
        /// Reading the tag or its value never sets this flag; only a differing assignment through
        /// NegativeReasonTag does.
        /// </summary>
        private bool isNegativeReasonTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState negativeReasonTag;

        public bool IsNegativeReasonTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNegativeReasonTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNegativeReasonTag = value; }
        }

        /// <summary>
        /// The equality test runs before anything is written. An assignment of the current
        /// ColumnState therefore leaves the field, the flag and listeners all untouched.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState NegativeReasonTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return negativeReasonTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != negativeReasonTag)
                {
                    isNegativeReasonTag = true;
                    negativeReasonTag = value;
                    NotifyPropertyChanged("NegativeReasonTag");
                }
            }
        }

        /// <summary>
        /// Both isNoShow and noShow are bools. isNoShow records that a change happened, while
        /// noShow holds the value itself, so mixing them up swaps "was changed" for "is set".
        /// </summary>
        private bool isNoShow;

        private bool noShow;

        public bool IsNoShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNoShow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNoShow = value; }
        }

        /// <summary>
        /// A bool starts false. Example: new instance, NoShow = false → nothing. NoShow = true →
        /// IsNoShow true, notification. NoShow = false → differs, second notification, IsNoShow
        /// still true.
        /// </summary>
        public bool NoShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return noShow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != noShow)
                {
                    isNoShow = true;
                    noShow = value;
                    NotifyPropertyChanged("NoShow");
                }
            }
        }

        /// <summary>
        /// Two-state value with its own flag. The flag records that NoShowBackup was flipped at
        /// least once, not which state it is in now.
        /// </summary>
        private bool isNoShowBackup;

        private bool noShowBackup;

        public bool IsNoShowBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNoShowBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNoShowBackup = value; }
        }

        /// <summary>
        /// With only two possible values, each assignment either repeats the stored value (no
        /// effect) or flips it (flag plus notification); there is no third outcome.
        /// </summary>
        public bool NoShowBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return noShowBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != noShowBackup)
                {
                    isNoShowBackup = true;
                    noShowBackup = value;
                    NotifyPropertyChanged("NoShowBackup");
                }
            }
        }

        /// <summary>
        /// Kept apart from IsNoShow and IsNoShowBackup. A change of NoShowTag alone leaves both of
        /// those false.
        /// </summary>
        private bool isNoShowTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState noShowTag;

        public bool IsNoShowTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNoShowTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNoShowTag = value; }
        }

        /// <summary>
        /// A ColumnState, not a bool, even though NoShow and NoShowBackup are bools. Its equality
        /// test compares the enum's underlying numbers.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState NoShowTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return noShowTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != noShowTag)
                {
                    isNoShowTag = true;
                    noShowTag = value;
                    NotifyPropertyChanged("NoShowTag");
                }
            }
        }

        /// <summary>
        /// Follows only NoShowReason's setter. Toggling NoShow never sets it.
        /// </summary>
        private bool isNoShowReason;

        private string noShowReason;

        public bool IsNoShowReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNoShowReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNoShowReason = value; }
        }

        /// <summary>
        /// Kept apart from NoShow. Setting NoShow to false does not clear this text, and setting
        /// this text does not change NoShow.
        /// </summary>
        public string NoShowReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return noShowReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != noShowReason)
                {
                    isNoShowReason = true;
                    noShowReason = value;
                    NotifyPropertyChanged("NoShowReason");
                }
            }
        }

        /// <summary>
        /// Another flag that no code here ever resets. Once NoShowReasonBackup has been assigned a
        /// differing text, this reads true until a caller writes false.
        /// </summary>
        private bool isNoShowReasonBackup;

        private string noShowReasonBackup;

        public bool IsNoShowReasonBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNoShowReasonBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNoShowReasonBackup = value; }
        }

        /// <summary>
        /// Any string, including one equal to NoShowReason, is accepted. Only the current value of
        /// noShowReasonBackup decides whether anything happens.
        /// </summary>
        public string NoShowReasonBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return noShowReasonBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != noShowReasonBackup)
                {
                    isNoShowReasonBackup = true;
                    noShowReasonBackup = value;
                    NotifyPropertyChanged("NoShowReasonBackup");
                }
            }
        }

        /// <summary>
        /// Starts false; the first assignment of a ColumnState other than the one held sets it.
        /// </summary>
        private bool isNoShowReasonTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState noShowReasonTag;

        public bool IsNoShowReasonTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isNoShowReasonTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isNoShowReasonTag = value; }
        }

        /// <summary>
        /// Changes here are announced under "NoShowReasonTag" only. A listener for "NoShowReason"
        /// hears nothing when just the tag moves.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState NoShowReasonTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return noShowReasonTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != noShowReasonTag)
                {
                    isNoShowReasonTag = true;
                    noShowReasonTag = value;
                    NotifyPropertyChanged("NoShowReasonTag");
                }
            }
        }

        /// <summary>
        /// Records whether OnlineStatus was assigned a different enum value. No Backup or Tag
        /// partner exists for it.
        /// </summary>
        private bool isOnlineStatus;

        private Pro.Model.Enum.ShenmaEnum.OnlineStatus onlineStatus;

        public bool IsOnlineStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOnlineStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isOnlineStatus = value; }
        }

        /// <summary>
        /// Like every enum field here, onlineStatus starts at the 0 value of its type. Assigning
        /// that value on a new instance is not flagged or announced.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.OnlineStatus OnlineStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return onlineStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only the enum's underlying number is compared. Two named members that share a
                // number are treated as the same value, so switching between them changes nothing.
                if (value != onlineStatus)
                {
                    isOnlineStatus = true;
                    onlineStatus = value;
                    NotifyPropertyChanged("OnlineStatus");
                }
            }
        }

        /// <summary>
        /// Tracks OnlineType alone; OnlineTypeBackup has its own flag.
        /// </summary>
        private bool isOnlineType;

        private Pro.Model.Enum.ShenmaEnum.OnlineType onlineType;

        public bool IsOnlineType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOnlineType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isOnlineType = value; }
        }

        /// <summary>
        /// Has a Backup partner but no Tag. The pair is assigned and flagged independently, like
        /// the other pairs.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.OnlineType OnlineType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return onlineType; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != onlineType)
                {
                    isOnlineType = true;
                    onlineType = value;
                    NotifyPropertyChanged("OnlineType");
                }
            }
        }

        /// <summary>
        /// Starts false, so on a new instance it tells a deliberate assignment apart from the
        /// default 0 value, as long as the assigned value is not 0.
        /// </summary>
        private bool isOnlineTypeBackup;

        private Pro.Model.Enum.ShenmaEnum.OnlineType onlineTypeBackup;

        public bool IsOnlineTypeBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOnlineTypeBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isOnlineTypeBackup = value; }
        }

        /// <summary>
        /// Example: on a new instance OnlineType and OnlineTypeBackup both hold the 0 value.
        /// Assigning the same non-zero member to both gives two notifications, one per name, and
        /// sets both flags.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.OnlineType OnlineTypeBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return onlineTypeBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != onlineTypeBackup)
                {
                    isOnlineTypeBackup = true;
                    onlineTypeBackup = value;
                    NotifyPropertyChanged("OnlineTypeBackup");
                }
            }
        }

        /// <summary>
        /// Many flags may be true at the same time. Changing another property never resets IsOwner,
        /// so each flag must be cleared on its own.
        /// </summary>
        private bool isOwner;

        private string owner;

        public bool IsOwner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOwner; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isOwner = value; }
        }

        /// <summary>
        /// Null is a value like any other. A non-null Owner set to null is flagged and announced,
        /// and a null Owner set to a text is as well.
        /// </summary>
        public string Owner
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return owner; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != owner)
                {
                    isOwner = true;
                    owner = value;
                    NotifyPropertyChanged("Owner");
                }
            }
        }

        /// <summary>
        /// Separate from IsOwner. After both values are assigned different texts, clearing one flag
        /// leaves the other true.
        /// </summary>
        private bool isOwnerBackup;

        private string ownerBackup;

        public bool IsOwnerBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOwnerBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isOwnerBackup = value; }
        }

        /// <summary>
        /// Text is stored exactly as passed. The setter neither copies from Owner nor checks
        /// against it.
        /// </summary>
        public string OwnerBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ownerBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != ownerBackup)
                {
                    isOwnerBackup = true;
                    ownerBackup = value;
                    NotifyPropertyChanged("OwnerBackup");
                }
            }
        }

        /// <summary>
        /// Independent of the Owner pair's flags; set only by a differing OwnerTag assignment or a
        /// direct write.
        /// </summary>
        private bool isOwnerTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState ownerTag;

        public bool IsOwnerTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isOwnerTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isOwnerTag = value; }
        }

        /// <summary>
        /// Any ColumnState can be assigned regardless of whether Owner or OwnerBackup holds text.
        /// The setter compares only with ownerTag.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState OwnerTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return ownerTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != ownerTag)
                {
                    isOwnerTag = true;
                    ownerTag = value;
                    NotifyPropertyChanged("OwnerTag");
                }
            }
        }

        /// <summary>
        /// Starts false. Because planID starts at 0, only a non-zero assignment can set it on a new
        /// instance.
        /// </summary>
        private bool isPlanID;

        private long planID;

        public bool IsPlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPlanID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isPlanID = value; }
        }

        /// <summary>
        /// No arithmetic happens here, so no overflow can arise. Any long from long.MinValue to
        /// long.MaxValue is stored as given when it differs.
        /// </summary>
        public long PlanID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return planID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Example: PlanID holds 12, assign 12 → no-op. Assign 13 → flag true, field 13,
                // "PlanID" announced.
                if (value != planID)
                {
                    isPlanID = true;
                    planID = value;
                    NotifyPropertyChanged("PlanID");
                }
            }
        }

        /// <summary>
        /// Tracks PlanUuid alone. Assigning PlanID leaves it false.
        /// </summary>
        private bool isPlanUuid;

        private string planUuid;

        public bool IsPlanUuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPlanUuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isPlanUuid = value; }
        }

        /// <summary>
        /// Not parsed or checked against PlanID. Any string, including null or "", is accepted when
        /// it differs from what is held.
        /// </summary>
        public string PlanUuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return planUuid; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != planUuid)
                {
                    isPlanUuid = true;
                    planUuid = value;
                    NotifyPropertyChanged("PlanUuid");
                }
            }
        }

        /// <summary>
        /// Set only by a differing SourceID assignment or a direct write to IsSourceID.
        /// </summary>
        private bool isSourceID;

        private string sourceID;

        public bool IsSourceID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSourceID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isSourceID = value; }
        }

        /// <summary>
        /// Unlike GroupID and PlanID, this ID is a string. "007" and "7" are therefore different
        /// values, and switching between them is flagged.
        /// </summary>
        public string SourceID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sourceID; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != sourceID)
                {
                    isSourceID = true;
                    sourceID = value;
                    NotifyPropertyChanged("SourceID");
                }
            }
        }

        /// <summary>
        /// Separate from IsSourceID; each one reflects only its own property's assignments.
        /// </summary>
        private bool isSourceIDBackup;

        private string sourceIDBackup;

        public bool IsSourceIDBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSourceIDBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isSourceIDBackup = value; }
        }

        /// <summary>
        /// Stored text is compared ordinally. Leading zeros, spaces and case all count, so "a1" and
        /// "A1" are different SourceIDBackup values.
        /// </summary>
        public string SourceIDBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sourceIDBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != sourceIDBackup)
                {
                    isSourceIDBackup = true;
                    sourceIDBackup = value;
                    NotifyPropertyChanged("SourceIDBackup");
                }
            }
        }

        /// <summary>
        /// Starts false; assigning the ColumnState already held leaves it so.
        /// </summary>
        private bool isSourceIDTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState sourceIDTag;

        public bool IsSourceIDTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSourceIDTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isSourceIDTag = value; }
        }

        /// <summary>
        /// Changing SourceIDTag does not touch SourceID or SourceIDBackup, even when the new tag
        /// value is the 0 value.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState SourceIDTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sourceIDTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != sourceIDTag)
                {
                    isSourceIDTag = true;
                    sourceIDTag = value;
                    NotifyPropertyChanged("SourceIDTag");
                }
            }
        }

        /// <summary>
        /// Records whether Status was assigned a different enum value; StatusBackup is tracked by
        /// its own flag.
        /// </summary>
        private bool isStatus;

        private Pro.Model.Enum.ShenmaEnum.Status status;

        public bool IsStatus
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isStatus; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isStatus = value; }
        }

        /// <summary>
        /// A Status enum with a Backup partner and no Tag. As elsewhere, assigning the member
        /// already stored has no effect at all.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.Status Status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return status; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != status)
                {
                    isStatus = true;
                    status = value;
                    NotifyPropertyChanged("Status");
                }
            }
        }

        /// <summary>
        /// Independent of IsStatus, so a caller can see that StatusBackup changed while Status did
        /// not.
        /// </summary>
        private bool isStatusBackup;

        private Pro.Model.Enum.ShenmaEnum.Status statusBackup;

        public bool IsStatusBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isStatusBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isStatusBackup = value; }
        }

        /// <summary>
        /// Starts at the 0 value of Status, like Status itself. Both therefore compare equal on a
        /// new instance until one of them is assigned something else.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.Status StatusBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return statusBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != statusBackup)
                {
                    isStatusBackup = true;
                    statusBackup = value;
                    NotifyPropertyChanged("StatusBackup");
                }
            }
        }

        /// <summary>
        /// From here on several groups declare the Tag before the value. Declaration order has no
        /// effect on behaviour, since each setter acts only on its own field and flag.
        /// </summary>
        private bool isLandingDetailsTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState landingDetailsTag;

        public bool IsLandingDetailsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLandingDetailsTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isLandingDetailsTag = value; }
        }

        /// <summary>
        /// Assigning the ColumnState held already is silent; a differing one flags
        /// IsLandingDetailsTag and is announced as "LandingDetailsTag".
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState LandingDetailsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return landingDetailsTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != landingDetailsTag)
                {
                    isLandingDetailsTag = true;
                    landingDetailsTag = value;
                    NotifyPropertyChanged("LandingDetailsTag");
                }
            }
        }

        /// <summary>
        /// Follows only LandingDetailsUrl's setter.
        /// </summary>
        private bool isLandingDetailsUrl;

        private string landingDetailsUrl;

        public bool IsLandingDetailsUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLandingDetailsUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isLandingDetailsUrl = value; }
        }

        /// <summary>
        /// The text is kept as given. No URL parsing, escaping or case folding happens, so two
        /// spellings of one address count as different values.
        /// </summary>
        public string LandingDetailsUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return landingDetailsUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != landingDetailsUrl)
                {
                    isLandingDetailsUrl = true;
                    landingDetailsUrl = value;
                    NotifyPropertyChanged("LandingDetailsUrl");
                }
            }
        }

        /// <summary>
        /// Separate from IsLandingDetailsUrl, so a caller can tell which of the two strings
        /// changed.
        /// </summary>
        private bool isLandingDetailsUrlBackup;

        private string landingDetailsUrlBackup;

        public bool IsLandingDetailsUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLandingDetailsUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isLandingDetailsUrlBackup = value; }
        }

        /// <summary>
        /// Independent of LandingDetailsUrl. The setter compares only against
        /// landingDetailsUrlBackup.
        /// </summary>
        public string LandingDetailsUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return landingDetailsUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != landingDetailsUrlBackup)
                {
                    isLandingDetailsUrlBackup = true;
                    landingDetailsUrlBackup = value;
                    NotifyPropertyChanged("LandingDetailsUrlBackup");
                }
            }
        }

        /// <summary>
        /// Set only by LandingPageTag's setter on a differing value, or by a direct write.
        /// </summary>
        private bool isLandingPageTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState landingPageTag;

        public bool IsLandingPageTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLandingPageTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isLandingPageTag = value; }
        }

        /// <summary>
        /// Kept apart from LandingDetailsTag despite the similar name. Each tag has its own field,
        /// flag and notification name.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState LandingPageTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return landingPageTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != landingPageTag)
                {
                    isLandingPageTag = true;
                    landingPageTag = value;
                    NotifyPropertyChanged("LandingPageTag");
                }
            }
        }

        /// <summary>
        /// Reads false on a new instance; the first assignment of non-null text sets it.
        /// </summary>
        private bool isLandingPageUrl;

        private string landingPageUrl;

        public bool IsLandingPageUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLandingPageUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isLandingPageUrl = value; }
        }

        /// <summary>
        /// Example: holds null, assign "p" → flag true, "LandingPageUrl" announced. Assign "p"
        /// again → no-op. Assign "P" → a change, since case counts.
        /// </summary>
        public string LandingPageUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return landingPageUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != landingPageUrl)
                {
                    isLandingPageUrl = true;
                    landingPageUrl = value;
                    NotifyPropertyChanged("LandingPageUrl");
                }
            }
        }

        /// <summary>
        /// Tracks LandingPageUrlBackup only; it is not affected by the LandingDetails strings.
        /// </summary>
        private bool isLandingPageUrlBackup;

        private string landingPageUrlBackup;

        public bool IsLandingPageUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isLandingPageUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isLandingPageUrlBackup = value; }
        }

        /// <summary>
        /// Stored and compared on its own. No member copies LandingPageUrl here, so the backup
        /// holds only what callers assign.
        /// </summary>
        public string LandingPageUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return landingPageUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != landingPageUrlBackup)
                {
                    isLandingPageUrlBackup = true;
                    landingPageUrlBackup = value;
                    NotifyPropertyChanged("LandingPageUrlBackup");
                }
            }
        }

        /// <summary>
        /// Independent of IsLandingDetailsTag; the Mobile group has its own flags for every member.
        /// </summary>
        private bool isMobileLandingDetailsTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState mobileLandingDetailsTag;

        public bool IsMobileLandingDetailsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileLandingDetailsTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileLandingDetailsTag = value; }
        }

        /// <summary>
        /// Assigning a ColumnState here never touches the non-mobile LandingDetailsTag, even when
        /// both are given the same value.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState MobileLandingDetailsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileLandingDetailsTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileLandingDetailsTag)
                {
                    isMobileLandingDetailsTag = true;
                    mobileLandingDetailsTag = value;
                    NotifyPropertyChanged("MobileLandingDetailsTag");
                }
            }
        }

        /// <summary>
        /// Records a differing assignment to MobileLandingDetailsUrl and nothing else.
        /// </summary>
        private bool isMobileLandingDetailsUrl;

        private string mobileLandingDetailsUrl;

        public bool IsMobileLandingDetailsUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileLandingDetailsUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileLandingDetailsUrl = value; }
        }

        /// <summary>
        /// Strings are compared ordinally, with no culture involved. The outcome is the same
        /// whatever the current thread culture is.
        /// </summary>
        public string MobileLandingDetailsUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileLandingDetailsUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileLandingDetailsUrl)
                {
                    isMobileLandingDetailsUrl = true;
                    mobileLandingDetailsUrl = value;
                    NotifyPropertyChanged("MobileLandingDetailsUrl");
                }
            }
        }

        /// <summary>
        /// Starts false and is only set by its own setter. A caller can write false after handling
        /// the change, with no effect on the value.
        /// </summary>
        private bool isMobileLandingDetailsUrlBackup;

        private string mobileLandingDetailsUrlBackup;

        public bool IsMobileLandingDetailsUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileLandingDetailsUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileLandingDetailsUrlBackup = value; }
        }

        /// <summary>
        /// Any text, including null, is accepted. Going from null to "" is a change and is flagged.
        /// </summary>
        public string MobileLandingDetailsUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileLandingDetailsUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileLandingDetailsUrlBackup)
                {
                    isMobileLandingDetailsUrlBackup = true;
                    mobileLandingDetailsUrlBackup = value;
                    NotifyPropertyChanged("MobileLandingDetailsUrlBackup");
                }
            }
        }

        /// <summary>
        /// Set only on a differing MobileLandingPageTag assignment.
        /// </summary>
        private bool isMobileLandingPageTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState mobileLandingPageTag;

        public bool IsMobileLandingPageTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileLandingPageTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileLandingPageTag = value; }
        }

        /// <summary>
        /// The setter compares only the tag's underlying number. It does not check the mobile
        /// landing page values beside it.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState MobileLandingPageTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileLandingPageTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileLandingPageTag)
                {
                    isMobileLandingPageTag = true;
                    mobileLandingPageTag = value;
                    NotifyPropertyChanged("MobileLandingPageTag");
                }
            }
        }

        /// <summary>
        /// Reflects changes of MobileLandingPageUrl only; the non-mobile LandingPageUrl has its own
        /// flag.
        /// </summary>
        private bool isMobileLandingPageUrl;

        private string mobileLandingPageUrl;

        public bool IsMobileLandingPageUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileLandingPageUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileLandingPageUrl = value; }
        }

        /// <summary>
        /// Copying values from one instance into another through these setters marks every value
        /// that differs. A newly filled object then reports them as changed until the flags are
        /// cleared.
        /// </summary>
        public string MobileLandingPageUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileLandingPageUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileLandingPageUrl)
                {
                    isMobileLandingPageUrl = true;
                    mobileLandingPageUrl = value;
                    NotifyPropertyChanged("MobileLandingPageUrl");
                }
            }
        }

        /// <summary>
        /// Separate from IsMobileLandingPageUrl, so each of the pair can be cleared on its own.
        /// </summary>
        private bool isMobileLandingPageUrlBackup;

        private string mobileLandingPageUrlBackup;

        public bool IsMobileLandingPageUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileLandingPageUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileLandingPageUrlBackup = value; }
        }

        /// <summary>
        /// The stored text is replaced only when the new one differs. Identical reassignments keep
        /// the existing string reference.
        /// </summary>
        public string MobileLandingPageUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileLandingPageUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileLandingPageUrlBackup)
                {
                    isMobileLandingPageUrlBackup = true;
                    mobileLandingPageUrlBackup = value;
                    NotifyPropertyChanged("MobileLandingPageUrlBackup");
                }
            }
        }

        /// <summary>
        /// Starts false, like every flag here. The enum's default 0 value alone never sets it.
        /// </summary>
        private bool isMobileShowUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState mobileShowUrlTag;

        public bool IsMobileShowUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileShowUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileShowUrlTag = value; }
        }

        /// <summary>
        /// A listener reacting to "MobileShowUrlTag" gets only the name. It has to read
        /// MobileShowUrlTag to learn the new value.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState MobileShowUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileShowUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileShowUrlTag)
                {
                    isMobileShowUrlTag = true;
                    mobileShowUrlTag = value;
                    NotifyPropertyChanged("MobileShowUrlTag");
                }
            }
        }

        /// <summary>
        /// Set once MobileShowUrl receives different text. It does not react to ShowUrl, the
        /// non-mobile value.
        /// </summary>
        private bool isMobileShowUrl;

        private string mobileShowUrl;

        public bool IsMobileShowUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileShowUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileShowUrl = value; }
        }

        /// <summary>
        /// An object initializer such as new MAdvancedGolden { MobileShowUrl = "m" } runs this
        /// setter, so IsMobileShowUrl is already true right after construction unless "m" equals
        /// the current value.
        /// </summary>
        public string MobileShowUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileShowUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileShowUrl)
                {
                    isMobileShowUrl = true;
                    mobileShowUrl = value;
                    NotifyPropertyChanged("MobileShowUrl");
                }
            }
        }

        /// <summary>
        /// Starts false and is independent of IsMobileShowUrl.
        /// </summary>
        private bool isMobileShowUrlBackup;

        private string mobileShowUrlBackup;

        public bool IsMobileShowUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileShowUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileShowUrlBackup = value; }
        }

        /// <summary>
        /// The notification name is case-sensitive text. "MobileShowUrlBackup" is sent exactly as
        /// written here.
        /// </summary>
        public string MobileShowUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileShowUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileShowUrlBackup)
                {
                    isMobileShowUrlBackup = true;
                    mobileShowUrlBackup = value;
                    NotifyPropertyChanged("MobileShowUrlBackup");
                }
            }
        }

        /// <summary>
        /// Set by a differing IosDisplayUrlTag assignment, cleared only from outside.
        /// </summary>
        private bool isIosDisplayUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState iosDisplayUrlTag;

        public bool IsIosDisplayUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isIosDisplayUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isIosDisplayUrlTag = value; }
        }

        /// <summary>
        /// The setter does not look at IosDisplayUrl or IosDisplayUrlBackup. The tag may change
        /// while both strings stay null.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState IosDisplayUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return iosDisplayUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != iosDisplayUrlTag)
                {
                    isIosDisplayUrlTag = true;
                    iosDisplayUrlTag = value;
                    NotifyPropertyChanged("IosDisplayUrlTag");
                }
            }
        }

        /// <summary>
        /// Tracks only IosDisplayUrl; DisplayUrl keeps its own flag.
        /// </summary>
        private bool isIosDisplayUrl;

        private string iosDisplayUrl;

        public bool IsIosDisplayUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isIosDisplayUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isIosDisplayUrl = value; }
        }

        /// <summary>
        /// Separate from DisplayUrl. Assigning one the other's text copies nothing across and flags
        /// only the one assigned.
        /// </summary>
        public string IosDisplayUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return iosDisplayUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != iosDisplayUrl)
                {
                    isIosDisplayUrl = true;
                    iosDisplayUrl = value;
                    NotifyPropertyChanged("IosDisplayUrl");
                }
            }
        }

        /// <summary>
        /// Reads false until IosDisplayUrlBackup is assigned text different from what it holds.
        /// </summary>
        private bool isIosDisplayUrlBackup;

        private string iosDisplayUrlBackup;

        public bool IsIosDisplayUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isIosDisplayUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isIosDisplayUrlBackup = value; }
        }

        /// <summary>
        /// Any string is accepted. An empty string on a new instance is a change from null and is
        /// flagged.
        /// </summary>
        public string IosDisplayUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return iosDisplayUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != iosDisplayUrlBackup)
                {
                    isIosDisplayUrlBackup = true;
                    iosDisplayUrlBackup = value;
                    NotifyPropertyChanged("IosDisplayUrlBackup");
                }
            }
        }

        /// <summary>
        /// Set only by a differing QuickSearchAlterTag assignment.
        /// </summary>
        private bool isQuickSearchAlterTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState quickSearchAlterTag;

        public bool IsQuickSearchAlterTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isQuickSearchAlterTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isQuickSearchAlterTag = value; }
        }

        /// <summary>
        /// Assigning the 0 value of ColumnState on a new instance is silent. Assigning it after
        /// another member is announced.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState QuickSearchAlterTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quickSearchAlterTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != quickSearchAlterTag)
                {
                    isQuickSearchAlterTag = true;
                    quickSearchAlterTag = value;
                    NotifyPropertyChanged("QuickSearchAlterTag");
                }
            }
        }

        /// <summary>
        /// Records whether QuickSearchAlter was assigned different text since the flag was last
        /// cleared.
        /// </summary>
        private bool isQuickSearchAlter;

        private string quickSearchAlter;

        public bool IsQuickSearchAlter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isQuickSearchAlter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isQuickSearchAlter = value; }
        }

        /// <summary>
        /// Text is stored verbatim and compared ordinally. Line breaks "\r\n" and "\n" count as
        /// different values.
        /// </summary>
        public string QuickSearchAlter
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quickSearchAlter; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != quickSearchAlter)
                {
                    isQuickSearchAlter = true;
                    quickSearchAlter = value;
                    NotifyPropertyChanged("QuickSearchAlter");
                }
            }
        }

        /// <summary>
        /// Independent of IsQuickSearchAlter; each string of the pair keeps its own changed mark.
        /// </summary>
        private bool isQuickSearchAlterBackup;

        private string quickSearchAlterBackup;

        public bool IsQuickSearchAlterBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isQuickSearchAlterBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isQuickSearchAlterBackup = value; }
        }

        /// <summary>
        /// No member copies QuickSearchAlter here. The setter reacts only to what is assigned to
        /// QuickSearchAlterBackup itself.
        /// </summary>
        public string QuickSearchAlterBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return quickSearchAlterBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != quickSearchAlterBackup)
                {
                    isQuickSearchAlterBackup = true;
                    quickSearchAlterBackup = value;
                    NotifyPropertyChanged("QuickSearchAlterBackup");
                }
            }
        }

        /// <summary>
        /// Starts false; the first differing ShowUrlTag assignment sets it.
        /// </summary>
        private bool isShowUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState showUrlTag;

        public bool IsShowUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isShowUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isShowUrlTag = value; }
        }

        /// <summary>
        /// Changes here are announced as "ShowUrlTag" only. Listeners of "ShowUrl" and
        /// "MobileShowUrlTag" hear nothing.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState ShowUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != showUrlTag)
                {
                    isShowUrlTag = true;
                    showUrlTag = value;
                    NotifyPropertyChanged("ShowUrlTag");
                }
            }
        }

        /// <summary>
        /// Set when ShowUrl receives different text. MobileShowUrl has its own flag.
        /// </summary>
        private bool isShowUrl;

        private string showUrl;

        public bool IsShowUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isShowUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isShowUrl = value; }
        }

        /// <summary>
        /// Assigning the same text twice in a row announces only the first assignment, and only if
        /// that first one differed from the stored value.
        /// </summary>
        public string ShowUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != showUrl)
                {
                    isShowUrl = true;
                    showUrl = value;
                    NotifyPropertyChanged("ShowUrl");
                }
            }
        }

        /// <summary>
        /// Independent of IsShowUrl. It can be true while IsShowUrl is false, or the other way
        /// round.
        /// </summary>
        private bool isShowUrlBackup;

        private string showUrlBackup;

        public bool IsShowUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isShowUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isShowUrlBackup = value; }
        }

        /// <summary>
        /// A null value is allowed, and a change between null and text is flagged like any other.
        /// </summary>
        public string ShowUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return showUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != showUrlBackup)
                {
                    isShowUrlBackup = true;
                    showUrlBackup = value;
                    NotifyPropertyChanged("ShowUrlBackup");
                }
            }
        }

        /// <summary>
        /// Starts false; set only by a differing VertUrlTag assignment.
        /// </summary>
        private bool isVertUrlTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState vertUrlTag;

        public bool IsVertUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isVertUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isVertUrlTag = value; }
        }

        /// <summary>
        /// Only the enum number is compared, so a cast integer with no named ColumnState member is
        /// stored when it differs.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState VertUrlTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return vertUrlTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != vertUrlTag)
                {
                    isVertUrlTag = true;
                    vertUrlTag = value;
                    NotifyPropertyChanged("VertUrlTag");
                }
            }
        }

        /// <summary>
        /// Tracks VertUrl alone and is never set by reading it.
        /// </summary>
        private bool isVertUrl;

        private string vertUrl;

        public bool IsVertUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isVertUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isVertUrl = value; }
        }

        /// <summary>
        /// No checks on the text are made. Any string that differs from the held one is stored and
        /// announced.
        /// </summary>
        public string VertUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return vertUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != vertUrl)
                {
                    isVertUrl = true;
                    vertUrl = value;
                    NotifyPropertyChanged("VertUrl");
                }
            }
        }

        /// <summary>
        /// Reads false until VertUrlBackup changes. Clearing it leaves the stored value in place.
        /// </summary>
        private bool isVertUrlBackup;

        private string vertUrlBackup;

        public bool IsVertUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isVertUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isVertUrlBackup = value; }
        }

        /// <summary>
        /// Kept apart from VertUrl. Setting both to the same text gives two notifications and sets
        /// two flags.
        /// </summary>
        public string VertUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return vertUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != vertUrlBackup)
                {
                    isVertUrlBackup = true;
                    vertUrlBackup = value;
                    NotifyPropertyChanged("VertUrlBackup");
                }
            }
        }

        /// <summary>
        /// Independent of the landing-page tags; set only by MobileDownloadDetailsTag's own setter.
        /// </summary>
        private bool isMobileDownloadDetailsTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState mobileDownloadDetailsTag;

        public bool IsMobileDownloadDetailsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileDownloadDetailsTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileDownloadDetailsTag = value; }
        }

        /// <summary>
        /// Assigning the ColumnState it already holds is silent. Otherwise
        /// IsMobileDownloadDetailsTag becomes true and "MobileDownloadDetailsTag" is announced.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState MobileDownloadDetailsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileDownloadDetailsTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileDownloadDetailsTag)
                {
                    isMobileDownloadDetailsTag = true;
                    mobileDownloadDetailsTag = value;
                    NotifyPropertyChanged("MobileDownloadDetailsTag");
                }
            }
        }

        /// <summary>
        /// Records a differing assignment to MobileDownloadDetailsUrl only.
        /// </summary>
        private bool isMobileDownloadDetailsUrl;

        private string mobileDownloadDetailsUrl;

        public bool IsMobileDownloadDetailsUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileDownloadDetailsUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileDownloadDetailsUrl = value; }
        }

        /// <summary>
        /// The text is not compared with the Android or iOS download addresses. Each string
        /// property is checked only against its own field.
        /// </summary>
        public string MobileDownloadDetailsUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileDownloadDetailsUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileDownloadDetailsUrl)
                {
                    isMobileDownloadDetailsUrl = true;
                    mobileDownloadDetailsUrl = value;
                    NotifyPropertyChanged("MobileDownloadDetailsUrl");
                }
            }
        }

        /// <summary>
        /// Starts false, and only the MobileDownloadDetailsUrlBackup setter switches it to true.
        /// </summary>
        private bool isMobileDownloadDetailsUrlBackup;

        private string mobileDownloadDetailsUrlBackup;

        public bool IsMobileDownloadDetailsUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileDownloadDetailsUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileDownloadDetailsUrlBackup = value; }
        }

        /// <summary>
        /// Null, empty and non-empty texts are all accepted. Each transition between them passes
        /// the test.
        /// </summary>
        public string MobileDownloadDetailsUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileDownloadDetailsUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileDownloadDetailsUrlBackup)
                {
                    isMobileDownloadDetailsUrlBackup = true;
                    mobileDownloadDetailsUrlBackup = value;
                    NotifyPropertyChanged("MobileDownloadDetailsUrlBackup");
                }
            }
        }

        /// <summary>
        /// Kept apart from IsMobileDownloadDetailsTag. The page and details tags change and are
        /// flagged separately.
        /// </summary>
        private bool isMobileDownloadPageTag;

        private Pro.Model.Enum.ShenmaEnum.ColumnState mobileDownloadPageTag;

        public bool IsMobileDownloadPageTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileDownloadPageTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileDownloadPageTag = value; }
        }

        /// <summary>
        /// Example: on a new instance the tag holds the 0 value. Assign a different member → flag
        /// true, one notification. Assign it again → nothing.
        /// </summary>
        public Pro.Model.Enum.ShenmaEnum.ColumnState MobileDownloadPageTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileDownloadPageTag; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileDownloadPageTag)
                {
                    isMobileDownloadPageTag = true;
                    mobileDownloadPageTag = value;
                    NotifyPropertyChanged("MobileDownloadPageTag");
                }
            }
        }

        /// <summary>
        /// Set once MobileDownloadPageUrl receives different text.
        /// </summary>
        private bool isMobileDownloadPageUrl;

        private string mobileDownloadPageUrl;

        public bool IsMobileDownloadPageUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileDownloadPageUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileDownloadPageUrl = value; }
        }

        /// <summary>
        /// As with the other strings, the comparison uses the stored value alone. A change made and
        /// then undone still leaves the flag true.
        /// </summary>
        public string MobileDownloadPageUrl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileDownloadPageUrl; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileDownloadPageUrl)
                {
                    isMobileDownloadPageUrl = true;
                    mobileDownloadPageUrl = value;
                    NotifyPropertyChanged("MobileDownloadPageUrl");
                }
            }
        }

        /// <summary>
        /// Independent of IsMobileDownloadPageUrl; both can be cleared separately.
        /// </summary>
        private bool isMobileDownloadPageUrlBackup;

        private string mobileDownloadPageUrlBackup;

        public bool IsMobileDownloadPageUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isMobileDownloadPageUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isMobileDownloadPageUrlBackup = value; }
        }

        /// <summary>
        /// The last of the Backup strings. Like the others, no code in this class fills it from its
        /// main value.
        /// </summary>
        public string MobileDownloadPageUrlBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return mobileDownloadPageUrlBackup; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != mobileDownloadPageUrlBackup)
                {
                    isMobileDownloadPageUrlBackup = true;
                    mobileDownloadPageUrlBackup = value;
                    NotifyPropertyChanged("MobileDownloadPageUrlBackup");
                }
            }
        }

        /// <summary>
        /// Starts false; set by a differing Dp1 assignment and cleared only from outside.
        /// </summary>
        private bool isDp1;

        private string dp1;

        public bool IsDp1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDp1; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDp1 = value; }
        }

        /// <summary>
        /// Dp1 to Dp5 are plain strings with no Backup or Tag partner. Each differing assignment
        /// flags and announces only its own property.
        /// </summary>
        public string Dp1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dp1; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != dp1)
                {
                    isDp1 = true;
                    dp1 = value;
                    NotifyPropertyChanged("Dp1");
                }
            }
        }

        /// <summary>
        /// Independent of IsDp1 and the other Dp flags.
        /// </summary>
        private bool isDp2;

        private string dp2;

        public bool IsDp2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDp2; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDp2 = value; }
        }

        /// <summary>
        /// Any string, including null, is stored when it differs from dp2.
        /// </summary>
        public string Dp2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dp2; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != dp2)
                {
                    isDp2 = true;
                    dp2 = value;
                    NotifyPropertyChanged("Dp2");
                }
            }
        }

        /// <summary>
        /// Set only by Dp3's setter on a differing value.
        /// </summary>
        private bool isDp3;

        private string dp3;

        public bool IsDp3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDp3; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDp3 = value; }
        }

        /// <summary>
        /// Example: holds null, assign "" → flag true, "Dp3" announced; assign "" again → no-op.
        /// </summary>
        public string Dp3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dp3; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != dp3)
                {
                    isDp3 = true;
                    dp3 = value;
                    NotifyPropertyChanged("Dp3");
                }
            }
        }

        /// <summary>
        /// Tracks Dp4 alone; clearing it does not affect the other Dp flags.
        /// </summary>
        private bool isDp4;

        private string dp4;

        public bool IsDp4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDp4; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDp4 = value; }
        }

        /// <summary>
        /// Compared ordinally, so case and whitespace differences count as changes.
        /// </summary>
        public string Dp4
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dp4; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != dp4)
                {
                    isDp4 = true;
                    dp4 = value;
                    NotifyPropertyChanged("Dp4");
                }
            }
        }

        /// <summary>
        /// Starts false; a differing Dp5 assignment sets it.
        /// </summary>
        private bool isDp5;

        private string dp5;

        public bool IsDp5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isDp5; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isDp5 = value; }
        }

        /// <summary>
        /// The last Dp string, following the same compare, flag, store and notify order as Dp1.
        /// </summary>
        public string Dp5
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return dp5; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != dp5)
                {
                    isDp5 = true;
                    dp5 = value;
                    NotifyPropertyChanged("Dp5");
                }
            }
        }

        /// <summary>
        /// Records whether PhoneEx was assigned different text.
        /// </summary>
        private bool isPhoneEx;

        private string phoneEx;

        public bool IsPhoneEx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPhoneEx; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isPhoneEx = value; }
        }

        /// <summary>
        /// Stored as text without parsing. Leading zeros, a leading plus sign and separators are
        /// kept, and "0 1" differs from "01".
        /// </summary>
        public string PhoneEx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return phoneEx; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != phoneEx)
                {
                    isPhoneEx = true;
                    phoneEx = value;
                    NotifyPropertyChanged("PhoneEx");
                }
            }
        }

        /// <summary>
        /// Set only by a differing PublicReason assignment.
        /// </summary>
        private bool isPublicReason;

        private string publicReason;

        public bool IsPublicReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isPublicReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isPublicReason = value; }
        }

        /// <summary>
        /// Kept apart from NegativeReason and NoShowReason. Setting one reason text never changes
        /// or flags another.
        /// </summary>
        public string PublicReason
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return publicReason; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != publicReason)
                {
                    isPublicReason = true;
                    publicReason = value;
                    NotifyPropertyChanged("PublicReason");
                }
            }
        }

        /// <summary>
        /// Reads false until SlideShow is assigned different text, and stays true until a caller
        /// writes false.
        /// </summary>
        private bool isSlideShow;

        private string slideShow;

        public bool IsSlideShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSlideShow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.isSlideShow = value; }
        }

        /// <summary>
        /// Held as a single string with no parsing or splitting. However long the text, a single
        /// differing character is enough to flag and announce SlideShow.
        /// </summary>
        public string SlideShow
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return slideShow; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != slideShow)
                {
                    isSlideShow = true;
                    slideShow = value;
                    NotifyPropertyChanged("SlideShow");
                }
            }
        }

        #endregion
    }
}
