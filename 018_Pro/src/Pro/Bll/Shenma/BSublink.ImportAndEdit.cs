/*
 * Turns rows of text into sublink records and applies bulk text edits to the description and URL
 * fields of existing sublinks. ParseSublinkLine splits one line into eight text and URL cells plus
 * a status cell, with an optional plan and group name in front. It then either builds a new
 * sublink or overwrites an existing one, depending on whether the batch helper carries an item
 * uuid. SublinkWordEdit picks the columns to edit and hands the job to RunWordEdit.
 * ClearAndDetectChanges and ApplyWordEdits each rewrite the chosen columns of a copy and report
 * whether any value differs from the original.
 */
using System;
using System.Runtime.CompilerServices;
using System.Linq;

using Pro.Model;
using Pro.Common;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.QH360;

using Pro.DalSqlite.Common;
using Pro.Model.Shenma;

namespace Pro.Bll.Shenma
{
    public partial class BSublink
    {
        #region IMPORT
        /// <summary>
        /// Fills the sublink passed by ref from one line of text, using the plan, group and item
        /// identifiers held by batchHelper. When withoutNames is true the line starts directly with
        /// the first description; otherwise the first two cells carry a plan name and a group name.
        /// Missing or empty cells never throw: text cells become "", URL cells become "", and the
        /// status falls back to Open.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ParseSublinkLine(bool withoutNames, BatchHelper batchHelper, string line, ref VSublink sublink)
        {
            // The identifiers are read once up front so both the create path and the update path
            // below assign the same plan and group values.
            string Planuuid = batchHelper.Planuuid;
            long planid = batchHelper.Planid;
            string Groupuuid = batchHelper.Groupuuid;
            long Groupid = batchHelper.Groupid;
            string Itemuuid = batchHelper.Itemuuid;
            long Itemid = batchHelper.Itemid;

            // Every branch below assigns all eight of these, which the compiler requires before
            // they are passed to Create or copied onto the sublink.
            string DescriptionUrl4, DescriptionUrl3, DescriptionUrl2, DescriptionUrl1, Description4, Description3, Description2, Description1;
            // The device is never read from the line, so every parsed sublink gets All; the status
            // starts as Open and changes only if the status cell says otherwise.
            ShenmaEnum.Status pause = ShenmaEnum.Status.Open;
            ShenmaEnum.SublinkDevice sublinkDevice = ShenmaEnum.SublinkDevice.All;

            // These stay empty when the line has no name columns, so the trimmed names stored at
            // the end are "" in that mode.
            string VPlanName = "";
            string VGroupName = "";

            // Layout without names: cell 0 is Description1, cell 1 is DescriptionUrl1, and so on
            // in text and URL pairs up to cell 7 (DescriptionUrl4), with the status in cell 8.
            var csv = new ReadCSV();
            if (withoutNames)
            {
                var fields = csv.GetBatchLine(line);

                var column = 0;
                // Each cell is guarded by a length check first, so a short line such as one with
                // only three cells leaves Description2 filled and everything after it empty.
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description1 = fields[column];
                else Description1 = "";
                column = 1;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl1 = fields[column];
                    else DescriptionUrl1 = "http://" + fields[column];
                else DescriptionUrl1 = "";
                column = 2;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description2 = fields[column];
                else Description2 = "";
                column = 3;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl2 = fields[column];
                    else DescriptionUrl2 = "http://" + fields[column];
                else DescriptionUrl2 = "";
                column = 4;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description3 = fields[column];
                else Description3 = "";
                column = 5;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl3 = fields[column];
                    else DescriptionUrl3 = "http://" + fields[column];
                else DescriptionUrl3 = "";
                column = 6;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description4 = fields[column];
                else Description4 = "";
                column = 7;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl4 = fields[column];
                    else DescriptionUrl4 = "http://" + fields[column];
                else DescriptionUrl4 = "";

                column = 8;
                // The status cell is matched by substring: text containing "生效" gives Open, text
                // containing "暂停" gives Close, and any other text or an empty cell gives Open.
                // "生效" is tested first, so a cell holding both words is Open.
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].Contains("生效"))
                        pause = ShenmaEnum.Status.Open;
                    else if (fields[column].Contains("暂停"))
                        pause = ShenmaEnum.Status.Close;
                    else
                        pause = ShenmaEnum.Status.Open;
                else
                    pause = ShenmaEnum.Status.Open;

            }
            else
            {
                // Layout with names: cell 0 is the plan name and cell 1 the group name, and every
                // later column is shifted right by two compared with the branch above, ending with
                // the status in cell 10.
                var fields = csv.GetBatchLine(line);
                var column = 0;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    VPlanName = fields[column];
                else
                    VPlanName = "";

                column = 1;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    VGroupName = fields[column];
                else
                    VGroupName = "";

                column = 2;
                // From here on the same text, URL-scheme and status rules apply as in the branch
                // without names, only two cells later.
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description1 = fields[column];
                else Description1 = "";
                column = 3;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl1 = fields[column];
                    else DescriptionUrl1 = "http://" + fields[column];
                else DescriptionUrl1 = "";
                column = 4;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description2 = fields[column];
                else Description2 = "";
                column = 5;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl2 = fields[column];
                    else DescriptionUrl2 = "http://" + fields[column];
                else DescriptionUrl2 = "";
                column = 6;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description3 = fields[column];
                else Description3 = "";
                column = 7;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl3 = fields[column];
                    else DescriptionUrl3 = "http://" + fields[column];
                else DescriptionUrl3 = "";
                column = 8;
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    Description4 = fields[column];
                else Description4 = "";
                column = 9;
                // Column 9 is the last URL pair here; the scheme is added the same way as for the
                // other URL cells.
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].StartsWith("http://") || fields[column].StartsWith("https://"))
                        DescriptionUrl4 = fields[column];
                    else DescriptionUrl4 = "http://" + fields[column];
                else DescriptionUrl4 = "";
                column = 10;
                // Status rule is the same as above: "暂停" closes the sublink, anything else leaves
                // it Open.
                if (fields.Length > column && !string.IsNullOrEmpty(fields[column]))
                    if (fields[column].Contains("生效"))
                        pause = ShenmaEnum.Status.Open;
                    else if (fields[column].Contains("暂停"))
                        pause = ShenmaEnum.Status.Close;
                    else
                        pause = ShenmaEnum.Status.Open;
                else
                    pause = ShenmaEnum.Status.Open;
            }
            // An empty item uuid means the row describes a new sublink, so Create builds it with 0
            // in the position after the group id and "" for the fifth description and its URL.
            if (string.IsNullOrEmpty(batchHelper.Itemuuid))
                sublink.Create(Planuuid, planid, Groupuuid, Groupid, 0, Description1, Description2, Description3, Description4, "", DescriptionUrl1, DescriptionUrl2, DescriptionUrl3, DescriptionUrl4, "", pause, sublinkDevice);
            else
            {
                // With an item uuid present the sublink already exists, so only plan, group, the
                // four description pairs, status and device are overwritten; any other fields,
                // including the fifth pair, keep their current values.
                sublink.Planuuid = Planuuid;
                sublink.PlanID = planid;
                sublink.Groupuuid = Groupuuid;
                sublink.GroupID = Groupid;
                sublink.DescriptionUrl4 = DescriptionUrl4;
                sublink.DescriptionUrl3 = DescriptionUrl3;
                sublink.DescriptionUrl2 = DescriptionUrl2;
                sublink.DescriptionUrl1 = DescriptionUrl1;
                sublink.Description4 = Description4;
                sublink.Description3 = Description3;
                sublink.Description2 = Description2;
                sublink.Description1 = Description1;
                sublink.Pause = pause;
                sublink.SublinkDevice = sublinkDevice;
            }

            // Only the names are trimmed; description and URL cells are stored exactly as split,
            // apart from the added scheme.
            sublink.VPlanName = VPlanName.Trim();
            sublink.VGroupName = VGroupName.Trim();
        }
        #endregion

        #region Update
        /// <summary>
        /// Entry point for a bulk word edit on sublinks: it makes sure there is a column list to
        /// edit and then runs the shared word-edit job for the account given by MKey over the
        /// selected items, reporting through the callback.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SublinkWordEdit(DBKey MKey, WordEditorHelper<ESublink> wordEditorHelper, SelectedData items, AsyncCallback UpdateAsyncCallbackEvnet)
        {
            // With no columns chosen the edit covers the four description texts and their four
            // URLs; Description5 and DescriptionUrl5 are edited only when the caller lists them.
            if (wordEditorHelper.Coloums == null || wordEditorHelper.Coloums.Length == 0)
                wordEditorHelper.Coloums = new ESublink[] { ESublink.Description1, ESublink.Description2, ESublink.Description3, ESublink.Description4, ESublink.DescriptionUrl1, ESublink.DescriptionUrl2, ESublink.DescriptionUrl3, ESublink.DescriptionUrl4 };

            // The edit runs as every grid's word edit does: one report per changed row, the row
            // marked changed for the next upload, then the end of the job.
            RunWordEdit(AccountKey(MKey), wordEditorHelper, items, UpdateAsyncCallbackEvnet);
        }
        /// <summary>
        /// Blanks each listed column on ReMInfo and returns true as soon as any blanked column had
        /// a non-empty value in MInfo. ReMInfo is passed by ref so the cleared values land in the
        /// caller's variable, while MInfo supplies the original values for the comparison.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ClearAndDetectChanges(ref MSublink ReMInfo, MSublink MInfo, ESublink[] Coloums, WordEditorHelper<ESublink> wordEditorHelper)
        {
            bool flag = false;

            // Each column is handled on its own, so one changed column is enough to return true
            // even if every other listed column was already empty.
            foreach (ESublink coloum in Coloums)
            {
                switch (coloum)
                {
                    case ESublink.Description1:
                        ReMInfo.Description1 = "";
                        // Comparing "" with the original means a column that was already empty
                        // does not count as a change, so clearing an all-empty row returns false.
                        if (!ReMInfo.Description1.Equals(MInfo.Description1))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl1:
                        ReMInfo.DescriptionUrl1 = "";
                        if (!ReMInfo.DescriptionUrl1.Equals(MInfo.DescriptionUrl1))
                            flag = true;
                        break;
                    case ESublink.Description2:
                        ReMInfo.Description2 = "";
                        if (!ReMInfo.Description2.Equals(MInfo.Description2))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl2:
                        ReMInfo.DescriptionUrl2 = "";
                        if (!ReMInfo.DescriptionUrl2.Equals(MInfo.DescriptionUrl2))
                            flag = true;
                        break;
                    case ESublink.Description3:
                        ReMInfo.Description3 = "";
                        if (!ReMInfo.Description3.Equals(MInfo.Description3))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl3:
                        ReMInfo.DescriptionUrl3 = "";
                        if (!ReMInfo.DescriptionUrl3.Equals(MInfo.DescriptionUrl3))
                            flag = true;
                        break;
                    case ESublink.Description4:
                        ReMInfo.Description4 = "";
                        if (!ReMInfo.Description4.Equals(MInfo.Description4))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl4:
                        ReMInfo.DescriptionUrl4 = "";
                        if (!ReMInfo.DescriptionUrl4.Equals(MInfo.DescriptionUrl4))
                            flag = true;
                        break;
                    // The fifth description pair is cleared only when explicitly listed, since the
                    // default column list from SublinkWordEdit leaves it out.
                    case ESublink.Description5:
                        ReMInfo.Description5 = "";
                        if (!ReMInfo.Description5.Equals(MInfo.Description5))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl5:
                        ReMInfo.DescriptionUrl5 = "";
                        if (!ReMInfo.DescriptionUrl5.Equals(MInfo.DescriptionUrl5))
                            flag = true;
                        break;
                    // Column values outside the ten description and URL entries are skipped
                    // without touching ReMInfo.
                    default: break;
                }
            }
            // True means at least one listed column now differs from MInfo; false means nothing to
            // save for this row.
            return flag;
        }
        /// <summary>
        /// Applies the insert in wordEditorHelper to each listed column, building each new value
        /// from MInfo and writing it to ReMInfo, and returns true if any result differs from the
        /// original. Text columns get the target value put before, after, or around the old text.
        /// URL columns keep their scheme apart so the inserted text goes into the part after it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool ApplyWordEdits(ref MSublink ReMInfo, MSublink MInfo, ESublink[] Coloums, WordEditorHelper<ESublink> wordEditorHelper)
        {
            bool flag = false;

            foreach (ESublink coloum in Coloums)
            {
                switch (coloum)
                {
                    case ESublink.Description1:
                        // With TargetValue "ab" and old text "cd": BeforeText gives "abcd",
                        // AfterText gives "cdab", and BoundText gives "abcdab".
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.BeforeText:
                                ReMInfo.Description1 = wordEditorHelper.TargetValue + MInfo.Description1;
                                break;
                            case InsertIndex.AfterText:
                                ReMInfo.Description1 = MInfo.Description1 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.BoundText:
                                ReMInfo.Description1 = wordEditorHelper.TargetValue + MInfo.Description1 + wordEditorHelper.TargetValue;
                                break;
                            // Any other index value assigns nothing, so the comparison below
                            // checks whatever ReMInfo already held for this column.
                            default: break;
                        }
                        // An empty TargetValue leaves the text equal to the original, so such a
                        // row reports no change.
                        if (!ReMInfo.Description1.Equals(MInfo.Description1))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl1:
                        {
                            // The old URL is split into its scheme and the rest so that BeforeText
                            // inserts after the scheme rather than in front of it.
                            string http = "", https = "";
                            if (MInfo.DescriptionUrl1.StartsWith("http://"))
                            {
                                https = "http://";
                                http = MInfo.DescriptionUrl1.Substring(https.Length);
                            }
                            if (MInfo.DescriptionUrl1.StartsWith("https://"))
                            {
                                https = "https://";
                                http = MInfo.DescriptionUrl1.Substring(https.Length);
                            }
                            switch (wordEditorHelper.Index)
                            {
                                case InsertIndex.BeforeText:
                                    http = wordEditorHelper.TargetValue + http;
                                    break;
                                case InsertIndex.AfterText:
                                    http = http + wordEditorHelper.TargetValue;
                                    break;
                                case InsertIndex.BoundText:
                                    http = wordEditorHelper.TargetValue + http + wordEditorHelper.TargetValue;
                                    break;
                                default: break;
                            }
                            ReMInfo.DescriptionUrl1 = https + http;
                            if (!(ReMInfo.DescriptionUrl1.StartsWith("http://") || ReMInfo.DescriptionUrl1.StartsWith("https://")))
                                ReMInfo.DescriptionUrl1 = "http://" + ReMInfo.DescriptionUrl1;
                            // Any difference from the stored URL, including an added scheme, marks
                            // the row as changed.
                            if (!ReMInfo.DescriptionUrl1.Equals(MInfo.DescriptionUrl1))
                                flag = true;
                        }
                        break;
                    case ESublink.Description2:
                        // Same three insert modes as Description1, applied to the second
                        // description.
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.BeforeText:
                                ReMInfo.Description2 = wordEditorHelper.TargetValue + MInfo.Description2;
                                break;
                            case InsertIndex.AfterText:
                                ReMInfo.Description2 = MInfo.Description2 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.BoundText:
                                ReMInfo.Description2 = wordEditorHelper.TargetValue + MInfo.Description2 + wordEditorHelper.TargetValue;
                                break;
                            default: break;
                        }
                        if (!ReMInfo.Description2.Equals(MInfo.Description2))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl2:
                        {
                            string http = "", https = "";
                            // Same scheme split, insert and rejoin as DescriptionUrl1, applied to
                            // the second URL.
                            if (MInfo.DescriptionUrl2.StartsWith("http://"))
                            {
                                https = "http://";
                                http = MInfo.DescriptionUrl2.Substring(https.Length);
                            }
                            if (MInfo.DescriptionUrl2.StartsWith("https://"))
                            {
                                https = "https://";
                                http = MInfo.DescriptionUrl2.Substring(https.Length);
                            }
                            switch (wordEditorHelper.Index)
                            {
                                case InsertIndex.BeforeText:
                                    http = wordEditorHelper.TargetValue + http;
                                    break;
                                case InsertIndex.AfterText:
                                    http = http + wordEditorHelper.TargetValue;
                                    break;
                                case InsertIndex.BoundText:
                                    http = wordEditorHelper.TargetValue + http + wordEditorHelper.TargetValue;
                                    break;
                                default: break;
                            }
                            ReMInfo.DescriptionUrl2 = https + http;
                            if (!(ReMInfo.DescriptionUrl2.StartsWith("http://") || ReMInfo.DescriptionUrl2.StartsWith("https://")))
                                ReMInfo.DescriptionUrl2 = "http://" + ReMInfo.DescriptionUrl2;
                            if (!ReMInfo.DescriptionUrl2.Equals(MInfo.DescriptionUrl2))
                                flag = true;
                        }
                        break;
                    case ESublink.Description3:
                        // Same insert modes as Description1, for the third description.
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.BeforeText:
                                ReMInfo.Description3 = wordEditorHelper.TargetValue + MInfo.Description3;
                                break;
                            case InsertIndex.AfterText:
                                ReMInfo.Description3 = MInfo.Description3 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.BoundText:
                                ReMInfo.Description3 = wordEditorHelper.TargetValue + MInfo.Description3 + wordEditorHelper.TargetValue;
                                break;
                            default: break;
                        }
                        if (!ReMInfo.Description3.Equals(MInfo.Description3))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl3:
                        {
                            string http = "", https = "";
                            // Same scheme handling as DescriptionUrl1, for the third URL.
                            if (MInfo.DescriptionUrl3.StartsWith("http://"))
                            {
                                https = "http://";
                                http = MInfo.DescriptionUrl3.Substring(https.Length);
                            }
                            if (MInfo.DescriptionUrl3.StartsWith("https://"))
                            {
                                https = "https://";
                                http = MInfo.DescriptionUrl3.Substring(https.Length);
                            }
                            switch (wordEditorHelper.Index)
                            {
                                case InsertIndex.BeforeText:
                                    http = wordEditorHelper.TargetValue + http;
                                    break;
                                case InsertIndex.AfterText:
                                    http = http + wordEditorHelper.TargetValue;
                                    break;
                                case InsertIndex.BoundText:
                                    http = wordEditorHelper.TargetValue + http + wordEditorHelper.TargetValue;
                                    break;
                                default: break;
                            }
                            ReMInfo.DescriptionUrl3 = https + http;
                            if (!(ReMInfo.DescriptionUrl3.StartsWith("http://") || ReMInfo.DescriptionUrl3.StartsWith("https://")))
                                ReMInfo.DescriptionUrl3 = "http://" + ReMInfo.DescriptionUrl3;
                            if (!ReMInfo.DescriptionUrl3.Equals(MInfo.DescriptionUrl3))
                                flag = true;
                        }
                        break;
                    case ESublink.Description4:
                        // Same insert modes as Description1, for the fourth description.
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.BeforeText:
                                ReMInfo.Description4 = wordEditorHelper.TargetValue + MInfo.Description4;
                                break;
                            case InsertIndex.AfterText:
                                ReMInfo.Description4 = MInfo.Description4 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.BoundText:
                                ReMInfo.Description4 = wordEditorHelper.TargetValue + MInfo.Description4 + wordEditorHelper.TargetValue;
                                break;
                            default: break;
                        }
                        if (!ReMInfo.Description4.Equals(MInfo.Description4))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl4:
                        {
                            string http = "", https = "";
                            // Same scheme handling as DescriptionUrl1, for the fourth URL.
                            if (MInfo.DescriptionUrl4.StartsWith("http://"))
                            {
                                https = "http://";
                                http = MInfo.DescriptionUrl4.Substring(https.Length);
                            }
                            if (MInfo.DescriptionUrl4.StartsWith("https://"))
                            {
                                https = "https://";
                                http = MInfo.DescriptionUrl4.Substring(https.Length);
                            }
                            switch (wordEditorHelper.Index)
                            {
                                case InsertIndex.BeforeText:
                                    http = wordEditorHelper.TargetValue + http;
                                    break;
                                case InsertIndex.AfterText:
                                    http = http + wordEditorHelper.TargetValue;
                                    break;
                                case InsertIndex.BoundText:
                                    http = wordEditorHelper.TargetValue + http + wordEditorHelper.TargetValue;
                                    break;
                                default: break;
                            }
                            ReMInfo.DescriptionUrl4 = https + http;
                            if (!(ReMInfo.DescriptionUrl4.StartsWith("http://") || ReMInfo.DescriptionUrl4.StartsWith("https://")))
                                ReMInfo.DescriptionUrl4 = "http://" + ReMInfo.DescriptionUrl4;
                            if (!ReMInfo.DescriptionUrl4.Equals(MInfo.DescriptionUrl4))
                                flag = true;
                        }
                        break;
                    // The fifth description is edited only when the caller lists it, since the
                    // default columns stop at the fourth pair.
                    case ESublink.Description5:
                        switch (wordEditorHelper.Index)
                        {
                            case InsertIndex.BeforeText:
                                ReMInfo.Description5 = wordEditorHelper.TargetValue + MInfo.Description5;
                                break;
                            case InsertIndex.AfterText:
                                ReMInfo.Description5 = MInfo.Description5 + wordEditorHelper.TargetValue;
                                break;
                            case InsertIndex.BoundText:
                                ReMInfo.Description5 = wordEditorHelper.TargetValue + MInfo.Description5 + wordEditorHelper.TargetValue;
                                break;
                            default: break;
                        }
                        if (!ReMInfo.Description5.Equals(MInfo.Description5))
                            flag = true;
                        break;
                    case ESublink.DescriptionUrl5:
                        {
                            // Same scheme split and rejoin as DescriptionUrl1, for the fifth URL.
                            string http = "", https = "";
                            if (MInfo.DescriptionUrl5.StartsWith("http://"))
                            {
                                https = "http://";
                                http = MInfo.DescriptionUrl5.Substring(https.Length);
                            }
                            if (MInfo.DescriptionUrl5.StartsWith("https://"))
                            {
                                https = "https://";
                                http = MInfo.DescriptionUrl5.Substring(https.Length);
                            }
                            switch (wordEditorHelper.Index)
                            {
                                case InsertIndex.BeforeText:
                                    http = wordEditorHelper.TargetValue + http;
                                    break;
                                case InsertIndex.AfterText:
                                    http = http + wordEditorHelper.TargetValue;
                                    break;
                                case InsertIndex.BoundText:
                                    http = wordEditorHelper.TargetValue + http + wordEditorHelper.TargetValue;
                                    break;
                                default: break;
                            }
                            ReMInfo.DescriptionUrl5 = https + http;
                            if (!(ReMInfo.DescriptionUrl5.StartsWith("http://") || ReMInfo.DescriptionUrl5.StartsWith("https://")))
                                ReMInfo.DescriptionUrl5 = "http://" + ReMInfo.DescriptionUrl5;
                            if (!ReMInfo.DescriptionUrl5.Equals(MInfo.DescriptionUrl5))
                                flag = true;
                        }
                        break;
                    // Columns other than the description and URL entries leave ReMInfo untouched
                    // and add nothing to the result.
                    default: break;
                }
            }
            // True when any listed column of ReMInfo now differs from MInfo.
            return flag;
        }
        #endregion
    }
}
