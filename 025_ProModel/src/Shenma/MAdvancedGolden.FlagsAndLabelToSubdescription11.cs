/*
 * Holds one slice of MAdvancedGolden's bindable state: plain boolean switches, and change-tracked
 * values for labels, pause state, a phone number, a plan id, counters, costs and a
 * sub-description. Several of these values come as a trio of a current value, a Backup value and a
 * Tag value, the Tag usually being a ColumnState. Boolean properties only store and return their
 * field. Every other setter compares the incoming value with the stored one, and only when they
 * differ sets that property's changed flag, stores the value, and raises PropertyChanged through
 * NotifyPropertyChanged with a name fetched from StringTable by a fixed numeric key. The backing
 * fields, changed flags and notifier are shared with the rest of the class, which reads those
 * flags and values.
 */
using System;
using System.Runtime.CompilerServices;
using Pro.Model.Enum;
using System.ComponentModel;
using ColumnState = Pro.Model.Enum.ShenmaEnum.ColumnState;
using OnlineStatus = Pro.Model.Enum.ShenmaEnum.OnlineStatus;
using Status = Pro.Model.Enum.ShenmaEnum.Status;
using ResourceStrings;

namespace Pro.Model.Shenma
{
    public partial class MAdvancedGolden : INotifyPropertyChanged
    {
        /// <summary>
        /// Plain boolean store. The setter writes the field unconditionally, without an equality
        /// check, a changed flag or a PropertyChanged event. A bound view therefore sees a new
        /// value only when it reads the property again. Every Is... property in this group, down to
        /// IsUpdateTime, follows this same shape.
        /// </summary>
        public bool IsSubdestinationUrl12Tag
        {
            // NoInlining keeps each accessor as a separate method call instead of letting the JIT
            // fold it into callers. The same attribute is on every getter and setter here, so a
            // new accessor added to this group should carry it too to stay consistent.
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Assigning the value it already holds is harmless here, because nothing else
                // happens besides the field write.
                this.isSubdestinationUrl12Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl12Tag;
            }
        }

        /// <summary>
        /// Same plain store as IsSubdestinationUrl12Tag. Toggling it raises no notification and
        /// leaves every changed flag untouched.
        /// </summary>
        public bool IsSubdestinationUrl13
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl13 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl13;
            }
        }

        /// <summary>
        /// The Backup flag is a separate field from IsSubdestinationUrl13. Setting one never copies
        /// to or reads from the other.
        /// </summary>
        public bool IsSubdestinationUrl13Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl13Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl13Backup;
            }
        }

        /// <summary>
        /// Independent of IsSubdestinationUrl13 and IsSubdestinationUrl13Backup. Each of the three
        /// keeps its own field.
        /// </summary>
        public bool IsSubdestinationUrl13Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl13Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl13Tag;
            }
        }

        /// <summary>
        /// Plain boolean store for the first member of the 21 group. It behaves exactly like the 13
        /// group above it.
        /// </summary>
        public bool IsSubdestinationUrl21
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl21 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl21;
            }
        }

        public bool IsSubdestinationUrl21Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl21Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl21Backup;
            }
        }

        /// <summary>
        /// The Tag variant is a bool here, unlike Label1Tag or PauseTag further down, which hold
        /// ColumnState values and raise notifications.
        /// </summary>
        public bool IsSubdestinationUrl21Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl21Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl21Tag;
            }
        }

        public bool IsSubdestinationUrl22
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl22 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl22;
            }
        }

        public bool IsSubdestinationUrl22Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl22Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl22Backup;
            }
        }

        public bool IsSubdestinationUrl22Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl22Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl22Tag;
            }
        }

        /// <summary>
        /// Plain boolean store. No change tracking applies, so a save path driven by changed flags
        /// cannot detect edits to it.
        /// </summary>
        public bool IsSubdestinationUrl23
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl23 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl23;
            }
        }

        public bool IsSubdestinationUrl23Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl23Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl23Backup;
            }
        }

        public bool IsSubdestinationUrl23Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl23Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl23Tag;
            }
        }

        /// <summary>
        /// Start of the 31 group of plain flags. The value, Backup and Tag fields are kept
        /// separately.
        /// </summary>
        public bool IsSubdestinationUrl31
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl31 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl31;
            }
        }

        public bool IsSubdestinationUrl31Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl31Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl31Backup;
            }
        }

        public bool IsSubdestinationUrl31Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl31Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl31Tag;
            }
        }

        /// <summary>
        /// Plain boolean store with no side effects on set.
        /// </summary>
        public bool IsSubdestinationUrl32
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl32 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl32;
            }
        }

        public bool IsSubdestinationUrl32Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl32Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl32Backup;
            }
        }

        public bool IsSubdestinationUrl32Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl32Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl32Tag;
            }
        }

        /// <summary>
        /// Plain boolean store with no side effects on set.
        /// </summary>
        public bool IsSubdestinationUrl33
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl33 = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl33;
            }
        }

        public bool IsSubdestinationUrl33Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl33Backup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl33Backup;
            }
        }

        public bool IsSubdestinationUrl33Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isSubdestinationUrl33Tag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isSubdestinationUrl33Tag;
            }
        }

        /// <summary>
        /// A plain flag with the same get/set shape. No notification is raised when it changes.
        /// </summary>
        public bool IsTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isTag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isTag;
            }
        }

        public bool IsTagBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isTagBackup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isTagBackup;
            }
        }

        /// <summary>
        /// Plain boolean store. Its Backup and Tag siblings below are separate fields.
        /// </summary>
        public bool IsTitle
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isTitle = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isTitle;
            }
        }

        public bool IsTitleBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isTitleBackup = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isTitleBackup;
            }
        }

        public bool IsTitleTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isTitleTag = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isTitleTag;
            }
        }

        /// <summary>
        /// This is the last plain boolean in the group. The change-tracked properties start after
        /// it.
        /// </summary>
        public bool IsUpdateTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.isUpdateTime = value;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.isUpdateTime;
            }
        }

        /// <summary>
        /// First change-tracked property. Its setter follows the compare, mark, store, notify
        /// pattern that every property below repeats.
        /// </summary>
        public string Label1
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // For strings, != compares contents, not references. Example: if label1 holds
                // "abc", assigning "abc" again skips the block with no flag and no event, while
                // assigning "abd" runs it. Assigning null while null is also a no-op, but null
                // versus "" counts as a change.
                if (value != this.label1)
                {
                    // The flag is set before the store and the notification. A PropertyChanged
                    // handler therefore already sees the property marked as changed. This setter
                    // only ever sets the flag to true; nothing in these accessors clears it.
                    this.label1Changed = true;
                    // The store happens before the notification, so any listener that reads Label1
                    // inside its handler gets the new value, not the old one.
                    this.label1 = value;
                    // The name announced to listeners is whatever StringTable holds for this fixed
                    // key. Each property passes its own distinct key, so changing a key changes
                    // which property name bindings receive.
                    this.NotifyPropertyChanged(StringTable.Get(50020));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label1;
            }
        }

        /// <summary>
        /// The Backup copy has its own field, its own changed flag and its own notification key.
        /// Writing it never touches Label1.
        /// </summary>
        public string Label1Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The same content-based string comparison as Label1 applies, so an equal string
                // leaves label1BackupChanged as it was.
                if (value != this.label1Backup)
                {
                    this.label1BackupChanged = true;
                    this.label1Backup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50036));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label1Backup;
            }
        }

        /// <summary>
        /// The tag is a ColumnState enum, and != compares the underlying enum values. Setting the
        /// same state again does nothing. An undefined numeric value cast to ColumnState would
        /// still be stored and announced if it differs.
        /// </summary>
        public ColumnState Label1Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label1Tag)
                {
                    this.label1TagChanged = true;
                    this.label1Tag = value;
                    // This notifies with a key distinct from Label1's, so a view bound to the tag
                    // updates without the label text being re-read.
                    this.NotifyPropertyChanged(StringTable.Get(50064));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label1Tag;
            }
        }

        /// <summary>
        /// Same pattern as Label1. It has its own field, flag and StringTable key.
        /// </summary>
        public string Label2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label2)
                {
                    this.label2Changed = true;
                    this.label2 = value;
                    this.NotifyPropertyChanged(StringTable.Get(50086));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label2;
            }
        }

        /// <summary>
        /// This is an independent backup field. Label2 is never copied to it or compared against it
        /// here.
        /// </summary>
        public string Label2Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label2Backup)
                {
                    this.label2BackupChanged = true;
                    this.label2Backup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50102));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label2Backup;
            }
        }

        /// <summary>
        /// Enum comparison on ColumnState, so only a real state change sets label2TagChanged and
        /// notifies.
        /// </summary>
        public ColumnState Label2Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label2Tag)
                {
                    this.label2TagChanged = true;
                    this.label2Tag = value;
                    this.NotifyPropertyChanged(StringTable.Get(50130));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label2Tag;
            }
        }

        /// <summary>
        /// Same compare, mark, store, notify pattern as Label1 and Label2.
        /// </summary>
        public string Label3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label3)
                {
                    this.label3Changed = true;
                    this.label3 = value;
                    this.NotifyPropertyChanged(StringTable.Get(50152));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label3;
            }
        }

        /// <summary>
        /// Separate backup for Label3 with its own changed flag.
        /// </summary>
        public string Label3Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label3Backup)
                {
                    this.label3BackupChanged = true;
                    this.label3Backup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50168));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label3Backup;
            }
        }

        /// <summary>
        /// A ColumnState tag for Label3. Repeating the current state raises no event.
        /// </summary>
        public ColumnState Label3Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.label3Tag)
                {
                    this.label3TagChanged = true;
                    this.label3Tag = value;
                    this.NotifyPropertyChanged(StringTable.Get(50196));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.label3Tag;
            }
        }

        /// <summary>
        /// A 64-bit numeric state. Equality is exact integer comparison, so any different number,
        /// including a negative one, counts as a change.
        /// </summary>
        public long LocalState
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.localState)
                {
                    this.localStateChanged = true;
                    this.localState = value;
                    // Listeners are told only after localStateChanged and the new value are both
                    // in place.
                    this.NotifyPropertyChanged(StringTable.Get(50218));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.localState;
            }
        }

        /// <summary>
        /// Pause is a Status enum. The comparison is by underlying value, so re-assigning the
        /// current status is silent.
        /// </summary>
        public Status Pause
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.pause)
                {
                    this.pauseChanged = true;
                    this.pause = value;
                    this.NotifyPropertyChanged(StringTable.Get(50270));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pause;
            }
        }

        /// <summary>
        /// Backup of the pause status, tracked by its own flag. It is not linked to Pause inside
        /// these accessors.
        /// </summary>
        public Status PauseBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.pauseBackup)
                {
                    this.pauseBackupChanged = true;
                    this.pauseBackup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50284));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pauseBackup;
            }
        }

        /// <summary>
        /// The ColumnState tag for the pause trio. It behaves like the label tags.
        /// </summary>
        public ColumnState PauseTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.pauseTag)
                {
                    this.pauseTagChanged = true;
                    this.pauseTag = value;
                    this.NotifyPropertyChanged(StringTable.Get(50310));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.pauseTag;
            }
        }

        /// <summary>
        /// String compare by content, so a phone number that differs only in whitespace or
        /// formatting still counts as a change and is announced.
        /// </summary>
        public string PhoneNumber
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.phoneNumber)
                {
                    this.phoneNumberChanged = true;
                    this.phoneNumber = value;
                    this.NotifyPropertyChanged(StringTable.Get(50330));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.phoneNumber;
            }
        }

        /// <summary>
        /// Backup phone number, stored and flagged independently of PhoneNumber.
        /// </summary>
        public string PhoneNumberBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.phoneNumberBackup)
                {
                    this.phoneNumberBackupChanged = true;
                    this.phoneNumberBackup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50356));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.phoneNumberBackup;
            }
        }

        /// <summary>
        /// A ColumnState tag for the phone number. It notifies only when the state actually
        /// differs.
        /// </summary>
        public ColumnState PhoneNumberTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.phoneNumberTag)
                {
                    this.phoneNumberTagChanged = true;
                    this.phoneNumberTag = value;
                    this.NotifyPropertyChanged(StringTable.Get(50394));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.phoneNumberTag;
            }
        }

        /// <summary>
        /// A string identifier with no Backup or Tag sibling in this group. The same content
        /// comparison decides whether planuuidChanged is set.
        /// </summary>
        public string Planuuid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.planuuid)
                {
                    this.planuuidChanged = true;
                    this.planuuid = value;
                    this.NotifyPropertyChanged(StringTable.Get(50442));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.planuuid;
            }
        }

        /// <summary>
        /// A 64-bit counter. Exact integer comparison means any new count, even one differing by 1,
        /// sets rClickChanged and notifies.
        /// </summary>
        public long RClick
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.rClick)
                {
                    this.rClickChanged = true;
                    this.rClick = value;
                    this.NotifyPropertyChanged(StringTable.Get(50462));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.rClick;
            }
        }

        /// <summary>
        /// A double-valued cost. The setter uses plain floating-point != with no tolerance, so a
        /// recomputed value that differs only in the last bit still counts as a change. Zero and
        /// negative zero compare equal and are skipped. NaN never equals itself, so assigning NaN
        /// over NaN sets the flag and notifies every time.
        /// </summary>
        public double RCost
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.rCost)
                {
                    this.rCostChanged = true;
                    this.rCost = value;
                    this.NotifyPropertyChanged(StringTable.Get(50478));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.rCost;
            }
        }

        /// <summary>
        /// A double with the same comparison rules as RCost: no tolerance, 0.0 equal to -0.0, and a
        /// NaN over NaN write always treated as a change.
        /// </summary>
        public double RCpc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.rCpc)
                {
                    this.rCpcChanged = true;
                    this.rCpc = value;
                    this.NotifyPropertyChanged(StringTable.Get(50492));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.rCpc;
            }
        }

        /// <summary>
        /// Stored as long, so only whole numbers can be held. A fractional value must be converted
        /// by the caller before assignment.
        /// </summary>
        public long RCtr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.rCtr)
                {
                    this.rCtrChanged = true;
                    this.rCtr = value;
                    this.NotifyPropertyChanged(StringTable.Get(50504));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.rCtr;
            }
        }

        /// <summary>
        /// Unlike the ColumnState tags, this tag is a 64-bit number. It is compared and tracked
        /// like LocalState.
        /// </summary>
        public long RepeatTag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.repeatTag)
                {
                    this.repeatTagChanged = true;
                    this.repeatTag = value;
                    this.NotifyPropertyChanged(StringTable.Get(50516));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.repeatTag;
            }
        }

        /// <summary>
        /// A numeric backup of RepeatTag with its own flag and notification key. It is never
        /// synchronized with RepeatTag here.
        /// </summary>
        public long RepeatTagBackup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.repeatTagBackup)
                {
                    this.repeatTagBackupChanged = true;
                    this.repeatTagBackup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50538));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.repeatTagBackup;
            }
        }

        /// <summary>
        /// A 64-bit counter with exact comparison. An unchanged count raises nothing.
        /// </summary>
        public long RImpression
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.rImpression)
                {
                    this.rImpressionChanged = true;
                    this.rImpression = value;
                    this.NotifyPropertyChanged(StringTable.Get(50572));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.rImpression;
            }
        }

        /// <summary>
        /// Current sub-description text, using the same content-based string comparison as the
        /// labels.
        /// </summary>
        public string Subdescription11
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.subdescription11)
                {
                    // Marked as changed before storage, so handlers of the notification below
                    // already see subdescription11Changed as true.
                    this.subdescription11Changed = true;
                    this.subdescription11 = value;
                    this.NotifyPropertyChanged(StringTable.Get(50598));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.subdescription11;
            }
        }

        /// <summary>
        /// The sub-description backup has its own field and flag. Setting it neither reads nor
        /// alters Subdescription11.
        /// </summary>
        public string Subdescription11Backup
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.subdescription11Backup)
                {
                    this.subdescription11BackupChanged = true;
                    this.subdescription11Backup = value;
                    this.NotifyPropertyChanged(StringTable.Get(50634));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.subdescription11Backup;
            }
        }

        /// <summary>
        /// The ColumnState tag closing the sub-description trio. As with every tracked setter here,
        /// repeating the current state is silent, while a different state sets
        /// subdescription11TagChanged, stores the value, then notifies.
        /// </summary>
        public ColumnState Subdescription11Tag
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (value != this.subdescription11Tag)
                {
                    this.subdescription11TagChanged = true;
                    this.subdescription11Tag = value;
                    // The notification comes last in the setter, so listeners observe a fully
                    // updated flag and value.
                    this.NotifyPropertyChanged(StringTable.Get(50682));
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.subdescription11Tag;
            }
        }
    }
}
