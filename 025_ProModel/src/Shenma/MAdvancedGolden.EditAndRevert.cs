/*
 * Keeps a record's editable fields in step with a matching set of backup fields and a change flag
 * for each column. Edit copies chosen columns from another instance, tidying the link fields as it
 * goes. It then calls SetTag, which compares every field with its backup, marks each column
 * Changed or UnChanged and sets the record-level Tag, before RepeatTag and UpdateTime are
 * refreshed. RevertBackup goes the other way: it copies every backup value back, clears the column
 * flags and restores Tag and RepeatTag from their own backups. The backup fields are the baseline
 * for both methods, so they must hold the last accepted values.
 */
using System;
using System.Runtime.CompilerServices;
using Pro.Model.Enum;
using Pro.Common;
using Pro.Common.Extensions;
using ColumnState = Pro.Model.Enum.ShenmaEnum.ColumnState;
using OnlineType = Pro.Model.Enum.ShenmaEnum.OnlineType;

namespace Pro.Model.Shenma
{
    public partial class MAdvancedGolden
    {
        /// <summary>
        /// 得到更新了的列。如果columns为null或者Length为0，则认为更新所有列
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Edit(MAdvancedGolden data, params EAdvancedGolden[] columns)
        {
            // A null or empty column list selects all 31 columns that the switch below handles.
            // Callers can therefore pass only the source object to copy everything. Passing an
            // explicit list limits the copy to those columns, but SetTag still re-checks every
            // column against its backup.
            if (columns == null || columns.Length == 0)
            {
                // The order of this list sets the copy order. No case reads a field that another
                // case writes, so reordering it changes nothing.
                columns = new[]{
            EAdvancedGolden.Pause,
            EAdvancedGolden.Title,
            EAdvancedGolden.Description,
            EAdvancedGolden.Img,
            EAdvancedGolden.ImgUrl,
            EAdvancedGolden.DisplayUrl,
            EAdvancedGolden.DestinationUrl,
            EAdvancedGolden.Label1,
            EAdvancedGolden.Subdescription11,
            EAdvancedGolden.SubdestinationUrl11,
            EAdvancedGolden.Subdescription12,
            EAdvancedGolden.SubdestinationUrl12,
            EAdvancedGolden.Subdescription13,
            EAdvancedGolden.SubdestinationUrl13,
            EAdvancedGolden.Label2,
            EAdvancedGolden.Subdescription21,
            EAdvancedGolden.SubdestinationUrl21,
            EAdvancedGolden.Subdescription22,
            EAdvancedGolden.SubdestinationUrl22,
            EAdvancedGolden.Subdescription23,
            EAdvancedGolden.SubdestinationUrl23,
            EAdvancedGolden.Label3,
            EAdvancedGolden.Subdescription31,
            EAdvancedGolden.SubdestinationUrl31,
            EAdvancedGolden.Subdescription32,
            EAdvancedGolden.SubdestinationUrl32,
            EAdvancedGolden.Subdescription33,
            EAdvancedGolden.SubdestinationUrl33,
            EAdvancedGolden.PhoneNumber,
            EAdvancedGolden.AndroidDownloadAddr,
            EAdvancedGolden.IosDownloadAddr

            };
            }

            // Each case reads afresh from data, so a column listed twice is simply copied twice
            // with the same result. data must not be null once any listed column reaches a case,
            // because every case dereferences it.
            foreach (var item in columns)
            {
                // Columns with no case here fall through to default and are ignored, so they
                // neither change a value nor raise an error.
                switch (item)
                {
                    // Plain columns such as Pause, Title and the labels are copied without any
                    // change. Only the display link and the destination links are rewritten after
                    // copying.
                    case EAdvancedGolden.Pause:
                        Pause = data.Pause;
                        break;
                    case EAdvancedGolden.Title:
                        Title = data.Title;
                        break;
                    case EAdvancedGolden.Description:
                        Description = data.Description;
                        break;
                    case EAdvancedGolden.Img:
                        Img = data.Img;
                        break;
                    case EAdvancedGolden.ImgUrl:
                        ImgUrl = data.ImgUrl;
                        break;
                    case EAdvancedGolden.DisplayUrl:
                        // The copy happens first and the prefix stripping works on this object's
                        // own field, so data.DisplayUrl itself is left untouched.
                        DisplayUrl = data.DisplayUrl;
                        // Like the destination links, a null or empty display link is copied as
                        // it is. It is not passed through
                        // TrimBlank.
                        if (!string.IsNullOrEmpty(DisplayUrl) && DisplayUrl.StartsWith("http://"))
                        {
                            DisplayUrl = DisplayUrl.Remove(0, 7);
                        }
                        if (!string.IsNullOrEmpty(DisplayUrl) && DisplayUrl.StartsWith("https://"))
                        {
                            DisplayUrl = DisplayUrl.Remove(0, 8);
                        }
                        break;

                    case EAdvancedGolden.DestinationUrl:
                        DestinationUrl = data.DestinationUrl;
                        if (!string.IsNullOrEmpty(DestinationUrl))
                        {
                            if (DestinationUrl.StartsWith("http://") ||
                                DestinationUrl.StartsWith("https://"))
                            {
                                // Links that already carry a scheme keep it unchanged; only
                                // TrimBlank is applied to them.
                                DestinationUrl = DestinationUrl.TrimBlank();
                            }
                            else
                            {
                                DestinationUrl = "http://" + DestinationUrl.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Label1:
                        Label1 = data.Label1;
                        break;
                    case EAdvancedGolden.Subdescription11:
                        Subdescription11 = data.Subdescription11;
                        break;
                    // Same normalisation as DestinationUrl. Sub-destination links 11 to 33 each
                    // repeat this block against their own field, so a change to the rule must be
                    // made in all ten places.
                    case EAdvancedGolden.SubdestinationUrl11:
                        SubdestinationUrl11 = data.SubdestinationUrl11;
                        if (!string.IsNullOrEmpty(SubdestinationUrl11))
                        {
                            if (SubdestinationUrl11.StartsWith("http://") ||
                                SubdestinationUrl11.StartsWith("https://"))
                            {
                                SubdestinationUrl11 = SubdestinationUrl11.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl11 = "http://" + SubdestinationUrl11.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Subdescription12:
                        Subdescription12 = data.Subdescription12;
                        break;
                    case EAdvancedGolden.SubdestinationUrl12:
                        SubdestinationUrl12 = data.SubdestinationUrl12;
                        if (!string.IsNullOrEmpty(SubdestinationUrl12))
                        {
                            if (SubdestinationUrl12.StartsWith("http://") ||
                                SubdestinationUrl12.StartsWith("https://"))
                            {
                                SubdestinationUrl12 = SubdestinationUrl12.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl12 = "http://" + SubdestinationUrl12.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Subdescription13:
                        Subdescription13 = data.Subdescription13;
                        break;
                    case EAdvancedGolden.SubdestinationUrl13:
                        SubdestinationUrl13 = data.SubdestinationUrl13;
                        if (!string.IsNullOrEmpty(SubdestinationUrl13))
                        {
                            if (SubdestinationUrl13.StartsWith("http://") ||
                                SubdestinationUrl13.StartsWith("https://"))
                            {
                                SubdestinationUrl13 = SubdestinationUrl13.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl13 = "http://" + SubdestinationUrl13.TrimBlank();
                            }
                        }
                        break;
                    // The second and third label groups repeat the pattern of the first: the label
                    // and sub-descriptions are plain copies, and the sub-destination links are
                    // normalised.
                    case EAdvancedGolden.Label2:
                        Label2 = data.Label2;
                        break;
                    case EAdvancedGolden.Subdescription21:
                        Subdescription21 = data.Subdescription21;
                        break;
                    case EAdvancedGolden.SubdestinationUrl21:
                        SubdestinationUrl21 = data.SubdestinationUrl21;
                        if (!string.IsNullOrEmpty(SubdestinationUrl21))
                        {
                            if (SubdestinationUrl21.StartsWith("http://") ||
                                SubdestinationUrl21.StartsWith("https://"))
                            {
                                SubdestinationUrl21 = SubdestinationUrl21.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl21 = "http://" + SubdestinationUrl21.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Subdescription22:
                        Subdescription22 = data.Subdescription22;
                        break;
                    case EAdvancedGolden.SubdestinationUrl22:
                        SubdestinationUrl22 = data.SubdestinationUrl22;
                        if (!string.IsNullOrEmpty(SubdestinationUrl22))
                        {
                            if (SubdestinationUrl22.StartsWith("http://") ||
                                SubdestinationUrl22.StartsWith("https://"))
                            {
                                SubdestinationUrl22 = SubdestinationUrl22.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl22 = "http://" + SubdestinationUrl22.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Subdescription23:
                        Subdescription23 = data.Subdescription23;
                        break;
                    case EAdvancedGolden.SubdestinationUrl23:
                        SubdestinationUrl23 = data.SubdestinationUrl23;
                        if (!string.IsNullOrEmpty(SubdestinationUrl23))
                        {
                            if (SubdestinationUrl23.StartsWith("http://") ||
                                SubdestinationUrl23.StartsWith("https://"))
                            {
                                SubdestinationUrl23 = SubdestinationUrl23.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl23 = "http://" + SubdestinationUrl23.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Label3:
                        Label3 = data.Label3;
                        break;
                    case EAdvancedGolden.Subdescription31:
                        Subdescription31 = data.Subdescription31;
                        break;
                    case EAdvancedGolden.SubdestinationUrl31:
                        SubdestinationUrl31 = data.SubdestinationUrl31;
                        if (!string.IsNullOrEmpty(SubdestinationUrl31))
                        {
                            if (SubdestinationUrl31.StartsWith("http://") ||
                                SubdestinationUrl31.StartsWith("https://"))
                            {
                                SubdestinationUrl31 = SubdestinationUrl31.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl31 = "http://" + SubdestinationUrl31.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Subdescription32:
                        Subdescription32 = data.Subdescription32;
                        break;
                    case EAdvancedGolden.SubdestinationUrl32:
                        SubdestinationUrl32 = data.SubdestinationUrl32;
                        if (!string.IsNullOrEmpty(SubdestinationUrl32))
                        {
                            if (SubdestinationUrl32.StartsWith("http://") ||
                                SubdestinationUrl32.StartsWith("https://"))
                            {
                                SubdestinationUrl32 = SubdestinationUrl32.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl32 = "http://" + SubdestinationUrl32.TrimBlank();
                            }
                        }
                        break;
                    case EAdvancedGolden.Subdescription33:
                        Subdescription33 = data.Subdescription33;
                        break;
                    case EAdvancedGolden.SubdestinationUrl33:
                        SubdestinationUrl33 = data.SubdestinationUrl33;
                        if (!string.IsNullOrEmpty(SubdestinationUrl33))
                        {
                            if (SubdestinationUrl33.StartsWith("http://") ||
                                SubdestinationUrl33.StartsWith("https://"))
                            {
                                SubdestinationUrl33 = SubdestinationUrl33.TrimBlank();
                            }
                            else
                            {
                                SubdestinationUrl33 = "http://" + SubdestinationUrl33.TrimBlank();
                            }
                        }
                        break;
                    // The phone number and both download addresses are copied verbatim. None of
                    // them is checked for a prefix or passed through TrimBlank.
                    case EAdvancedGolden.PhoneNumber:
                        PhoneNumber = data.PhoneNumber;
                        break;
                    case EAdvancedGolden.AndroidDownloadAddr:
                        AndroidDownloadAddr = data.AndroidDownloadAddr;
                        break;
                    case EAdvancedGolden.IosDownloadAddr:
                        IosDownloadAddr = data.IosDownloadAddr;
                        break;
                    // Any EAdvancedGolden value without its own case ends up here and is skipped
                    // silently.
                    default:
                        break;
                }
            }
            // The tags are recomputed only after all the copies are done, so they reflect the new
            // values. Its return value is not used here; the method's effect is through the tag
            // fields it sets.
            SetTag();

            // RepeatTag is recomputed after SetTag has refreshed Tag and the column flags, so
            // GetRepeatTag sees the post-edit state.
            RepeatTag = GetRepeatTag();


            // The time is stamped on every call, even when no copied value differs from its
            // earlier one.
            UpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// 回退到备份模式
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RevertBackup()
        {
            // Every editable field is reset from its backup, and its column flag is set to
            // UnChanged directly rather than through SetTag. After this, value and backup are
            // equal for each column, so the flags agree with what SetTag would compute.
            Pause = PauseBackup;
            PauseTag = ColumnState.UnChanged;

            // Tag is restored from TagBackup rather than recomputed. A record whose backed-up Tag
            // was not Default or Update gets that state back here, which SetTag would not produce.
            Tag = TagBackup;
            // RepeatTag is restored from its backup instead of being recomputed with GetRepeatTag,
            // unlike in Edit.
            RepeatTag = RepeatTagBackup;

            // The remaining column pairs follow the same two steps as Pause, in the same column
            // order as Edit and SetTag.
            Title = TitleBackup;
            TitleTag = ColumnState.UnChanged;

            Description = DescriptionBackup;
            DescriptionTag = ColumnState.UnChanged;

            Img = ImgBackup;
            ImgTag = ColumnState.UnChanged;

            ImgUrl = ImgUrlBackup;
            ImgUrlTag = ColumnState.UnChanged;

            DisplayUrl = DisplayUrlBackup;
            DisplayUrlTag = ColumnState.UnChanged;

            DestinationUrl = DestinationUrlBackup;
            DestinationUrlTag = ColumnState.UnChanged;

            Label1 = Label1Backup;
            Label1Tag = ColumnState.UnChanged;

            Subdescription11 = Subdescription11Backup;
            Subdescription11Tag = ColumnState.UnChanged;

            SubdestinationUrl11 = SubdestinationUrl11Backup;
            SubdestinationUrl11Tag = ColumnState.UnChanged;

            Subdescription12 = Subdescription12Backup;
            Subdescription12Tag = ColumnState.UnChanged;

            SubdestinationUrl12 = SubdestinationUrl12Backup;
            SubdestinationUrl12Tag = ColumnState.UnChanged;

            Subdescription13 = Subdescription13Backup;
            Subdescription13Tag = ColumnState.UnChanged;

            SubdestinationUrl13 = SubdestinationUrl13Backup;
            SubdestinationUrl13Tag = ColumnState.UnChanged;

            Label2 = Label2Backup;
            Label2Tag = ColumnState.UnChanged;

            Subdescription21 = Subdescription21Backup;
            Subdescription21Tag = ColumnState.UnChanged;

            SubdestinationUrl21 = SubdestinationUrl21Backup;
            SubdestinationUrl21Tag = ColumnState.UnChanged;

            Subdescription22 = Subdescription22Backup;
            Subdescription22Tag = ColumnState.UnChanged;

            SubdestinationUrl22 = SubdestinationUrl22Backup;
            SubdestinationUrl22Tag = ColumnState.UnChanged;

            Subdescription23 = Subdescription23Backup;
            Subdescription23Tag = ColumnState.UnChanged;

            SubdestinationUrl23 = SubdestinationUrl23Backup;
            SubdestinationUrl23Tag = ColumnState.UnChanged;

            Label3 = Label3Backup;
            Label3Tag = ColumnState.UnChanged;

            Subdescription31 = Subdescription31Backup;
            Subdescription31Tag = ColumnState.UnChanged;

            SubdestinationUrl31 = SubdestinationUrl31Backup;
            SubdestinationUrl31Tag = ColumnState.UnChanged;

            Subdescription32 = Subdescription32Backup;
            Subdescription32Tag = ColumnState.UnChanged;

            SubdestinationUrl32 = SubdestinationUrl32Backup;
            SubdestinationUrl32Tag = ColumnState.UnChanged;

            Subdescription33 = Subdescription33Backup;
            Subdescription33Tag = ColumnState.UnChanged;

            SubdestinationUrl33 = SubdestinationUrl33Backup;
            SubdestinationUrl33Tag = ColumnState.UnChanged;

            PhoneNumber = PhoneNumberBackup;
            PhoneNumberTag = ColumnState.UnChanged;

            AndroidDownloadAddr = AndroidDownloadAddrBackup;
            AndroidDownloadAddrTag = ColumnState.UnChanged;

            IosDownloadAddr = IosDownloadAddrBackup;
            IosDownloadAddrTag = ColumnState.UnChanged;

            // The local state is reset to 0 after the revert, together with the flags.
            // RevertBackup is the only method here that writes this field.
            LocalState = 0;

            // As in Edit, the revert itself counts as an update for the timestamp.
            UpdateTime = MyTools.CurrentDateTime();
        }

        /// <summary>
        /// 设置操作类型
        /// 判断某列的某些属性如currentvalue是否已经改变，进行相应设置
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OnlineType SetTag()
        {
            // Change detection runs only while Tag is Default or Update. For any other OnlineType
            // value, the column flags and Tag stay exactly as they were, and the current Tag is
            // returned unchanged.
            if (Tag == OnlineType.Default || Tag == OnlineType.Update)
            {
                // This becomes true if at least one column differs from its backup. It decides
                // between Update and Default at the end.
                bool changed = false;


                // Each column is flagged independently, and the else branch resets the flag. So a
                // field edited and later set back to its backup value returns to UnChanged on the
                // next call.
                if (Pause != PauseBackup)
                {
                    PauseTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    PauseTag = ColumnState.UnChanged;
                }

                // The string columns are compared with != , which compares text values rather than
                // references. Two separate strings with the same text count as unchanged, and null
                // only equals null.
                if (Title != TitleBackup)
                {
                    TitleTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    TitleTag = ColumnState.UnChanged;
                }

                if (Description != DescriptionBackup)
                {
                    DescriptionTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    DescriptionTag = ColumnState.UnChanged;
                }

                if (Img != ImgBackup)
                {
                    ImgTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    ImgTag = ColumnState.UnChanged;
                }

                if (ImgUrl != ImgUrlBackup)
                {
                    ImgUrlTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    ImgUrlTag = ColumnState.UnChanged;
                }

                if (DisplayUrl != DisplayUrlBackup)
                {
                    DisplayUrlTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    DisplayUrlTag = ColumnState.UnChanged;
                }

                if (DestinationUrl != DestinationUrlBackup)
                {
                    DestinationUrlTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    DestinationUrlTag = ColumnState.UnChanged;
                }

                if (Label1 != Label1Backup)
                {
                    Label1Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Label1Tag = ColumnState.UnChanged;
                }

                if (Subdescription11 != Subdescription11Backup)
                {
                    Subdescription11Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription11Tag = ColumnState.UnChanged;
                }

                // The sub-destination and sub-description checks below repeat this pattern for
                // groups 11 to 33. Each one can set changed but never clears it.
                if (SubdestinationUrl11 != SubdestinationUrl11Backup)
                {
                    SubdestinationUrl11Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl11Tag = ColumnState.UnChanged;
                }

                if (Subdescription12 != Subdescription12Backup)
                {
                    Subdescription12Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription12Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl12 != SubdestinationUrl12Backup)
                {
                    SubdestinationUrl12Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl12Tag = ColumnState.UnChanged;
                }

                if (Subdescription13 != Subdescription13Backup)
                {
                    Subdescription13Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription13Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl13 != SubdestinationUrl13Backup)
                {
                    SubdestinationUrl13Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl13Tag = ColumnState.UnChanged;
                }

                if (Label2 != Label2Backup)
                {
                    Label2Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Label2Tag = ColumnState.UnChanged;
                }

                if (Subdescription21 != Subdescription21Backup)
                {
                    Subdescription21Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription21Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl21 != SubdestinationUrl21Backup)
                {
                    SubdestinationUrl21Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl21Tag = ColumnState.UnChanged;
                }

                if (Subdescription22 != Subdescription22Backup)
                {
                    Subdescription22Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription22Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl22 != SubdestinationUrl22Backup)
                {
                    SubdestinationUrl22Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl22Tag = ColumnState.UnChanged;
                }

                if (Subdescription23 != Subdescription23Backup)
                {
                    Subdescription23Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription23Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl23 != SubdestinationUrl23Backup)
                {
                    SubdestinationUrl23Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl23Tag = ColumnState.UnChanged;
                }

                if (Label3 != Label3Backup)
                {
                    Label3Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Label3Tag = ColumnState.UnChanged;
                }

                if (Subdescription31 != Subdescription31Backup)
                {
                    Subdescription31Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription31Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl31 != SubdestinationUrl31Backup)
                {
                    SubdestinationUrl31Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl31Tag = ColumnState.UnChanged;
                }

                if (Subdescription32 != Subdescription32Backup)
                {
                    Subdescription32Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription32Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl32 != SubdestinationUrl32Backup)
                {
                    SubdestinationUrl32Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl32Tag = ColumnState.UnChanged;
                }

                if (Subdescription33 != Subdescription33Backup)
                {
                    Subdescription33Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    Subdescription33Tag = ColumnState.UnChanged;
                }

                if (SubdestinationUrl33 != SubdestinationUrl33Backup)
                {
                    SubdestinationUrl33Tag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    SubdestinationUrl33Tag = ColumnState.UnChanged;
                }

                // The phone number and download addresses are compared last; they are set verbatim
                // in Edit, so any difference from the backup is a real difference in input.
                if (PhoneNumber != PhoneNumberBackup)
                {
                    PhoneNumberTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    PhoneNumberTag = ColumnState.UnChanged;
                }

                if (AndroidDownloadAddr != AndroidDownloadAddrBackup)
                {
                    AndroidDownloadAddrTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    AndroidDownloadAddrTag = ColumnState.UnChanged;
                }

                if (IosDownloadAddr != IosDownloadAddrBackup)
                {
                    IosDownloadAddrTag = ColumnState.Changed;
                    changed = true;
                }
                else
                {
                    IosDownloadAddrTag = ColumnState.UnChanged;
                }



                // Worked case: if only Title differs from TitleBackup, TitleTag becomes Changed,
                // every other flag is UnChanged, and Tag becomes Update. If Title is later set
                // back to the backup text, Tag drops back to Default.
                if (changed)
                {
                    Tag = OnlineType.Update;
                }
                else
                {
                    // Default here means no column differs from its backup at all, and this is
                    // reached only when Tag was Default or Update on entry.
                    Tag = OnlineType.Default;
                }
            }
            // The method returns the Tag as it stands after the checks. When the guard above is
            // skipped, this is the Tag the caller already had.
            return Tag;
        }
    }
}
