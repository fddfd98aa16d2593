/*
 * Parses daily report CSV files: one method each for phone, keyword, creative (idea), sublink and
 * plan-level day reports. Each data row becomes an MReportDay that goes to a caller-supplied
 * callback, and nothing is collected in a list. Every method takes the same path. It streams the
 * file with the given encoding and splits each line with ReadCSV. The first non-empty row is the
 * header, and its texts are resolved to logical slots through a dictionary cached in a static
 * field of CodeLookupTables. The resulting slot-to-column array then drives field extraction for
 * every later row, which is enriched with account data from currentUser, a fresh identifier, and
 * derived CTR and CPM values.
 */
#region using

using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using Pro.Common;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Pro.Model.ShenmaReport;
using Pro.ProjectInterfaces;

#endregion

namespace Pro.Bll.Shenma
{
    public partial class BReportDay
    {
        /// <summary>
        /// 获取电话报表
        /// </summary>
        /// <param name="currentUser"></param>
        /// <param name="fileName"></param>
        /// <param name="aEncoding"></param>
        /// <param name="callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadPhoneReports(ISettingItem currentUser, string fileName, Encoding aEncoding, ReportCallBack callback)
        {
            // A null or empty path returns at once without invoking the callback. Without this
            // check, the StreamReader constructor would throw on an empty path.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            // A single parser instance is reused for every line of this file.
            ReadCSV csv = new ReadCSV();
            // The two-argument StreamReader constructor still detects a byte-order mark, so a file
            // that starts with one is decoded by that mark rather than by aEncoding. The using
            // block closes the file both at normal end of stream and when a row throws part way
            // through.
            using (StreamReader reader = new StreamReader(fileName, aEncoding))
            {
                // Only the first row that parses to at least one field is taken as the header.
                // Every later row is treated as data, so the file must carry exactly one header
                // row, at the top.
                bool isHeader = true;
                // Maps a logical slot (0 to 12) to the index where that column sits in this
                // particular file. A slot whose header never appears keeps the default 0, so its
                // value is read from the first field of each row instead of raising an error.
                int[] columns = new int[13];
                while (true)
                {
                    // ReadLine returns null only at end of stream, which is the only way out of
                    // this loop apart from an exception.
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    string[] fields = csv.GetReadLine(line);
                    // Rows that parse to null or to no fields, such as blank lines, are skipped
                    // both before and after the header. They neither become the header nor produce
                    // a report.
                    if (fields == null || fields.Length == 0)
                    {
                        continue;
                    }
                    int count = 0;
                    int i;
                    if (isHeader)
                    {
                        count = fields.Length;
                        for (i = 0; i < count; i++)
                        {
                            // Null header cells are passed over and assign no slot.
                            string header; if ((header = fields[i]) != null)
                            {
                                // The header dictionary lives in a static field, so it is built on
                                // the first header cell seen by any call and reused by every later
                                // phone file. While the field is non-null, this method never
                                // rebuilds it.
                                if (CodeLookupTables.PhoneHeaders == null)
                                {
                                    // Each resource string is the expected header text for one
                                    // slot. Add throws ArgumentException if two of them resolve to
                                    // the same text; in that case PhoneHeaders stays null and the
                                    // build is retried on the next call.
                                    Dictionary<string, int> map = new Dictionary<string, int>(13);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201418), 0);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201426), 1);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201438), 2);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201446), 3);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201462), 4);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201474), 5);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201490), 6);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201502), 7);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201518), 8);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201530), 9);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201540), 10);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201550), 11);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201558), 12);
                                    CodeLookupTables.PhoneHeaders = map;
                                }
                                int position;
                                // The dictionary has no custom comparer, so matching is ordinal
                                // and case-sensitive. A header that differs only in case or in
                                // surrounding spaces is not recognised, and its slot stays 0.
                                // Unknown headers are ignored, so the file may carry extra columns
                                // in any order.
                                if (CodeLookupTables.PhoneHeaders.TryGetValue(header, out position))
                                {
                                    // Each case stores the current field index in the slot equal
                                    // to position, so the switch amounts to columns[position] = i.
                                    // If the same header appears twice, the later column wins
                                    // because it overwrites the earlier index.
                                    switch (position)
                                    {
                                        case 0:
                                            {
                                                columns[0] = i;
                                                break;
                                            }
                                        case 1:
                                            {
                                                columns[1] = i;
                                                break;
                                            }
                                        case 2:
                                            {
                                                columns[2] = i;
                                                break;
                                            }
                                        case 3:
                                            {
                                                columns[3] = i;
                                                break;
                                            }
                                        case 4:
                                            {
                                                columns[4] = i;
                                                break;
                                            }
                                        case 5:
                                            {
                                                columns[5] = i;
                                                break;
                                            }
                                        case 6:
                                            {
                                                columns[6] = i;
                                                break;
                                            }
                                        case 7:
                                            {
                                                columns[7] = i;
                                                break;
                                            }
                                        case 8:
                                            {
                                                columns[8] = i;
                                                break;
                                            }
                                        case 9:
                                            {
                                                columns[9] = i;
                                                break;
                                            }
                                        case 10:
                                            {
                                                columns[10] = i;
                                                break;
                                            }
                                        case 11:
                                            {
                                                columns[11] = i;
                                                break;
                                            }
                                        case 12:
                                            {
                                                columns[12] = i;
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        // The header is consumed here, and every following non-empty row takes the
                        // else branch.
                        isHeader = false;
                    }
                    else
                    {
                        // A new report object is built for each data row and handed straight to
                        // the callback; this method keeps no reference to it afterwards.
                        MReportDay report = new MReportDay();
                        // Account fields are copied from currentUser on every data row. A file
                        // with only a header row never dereferences currentUser.
                        report.Accountid = MyConvert.ToLong(currentUser.AccountID);
                        report.AccountName = currentUser.AccountName;
                        report.Accountuuid = currentUser.AccountUuid;
                        // Every row gets a new identifier, so reading the same file twice yields
                        // rows with different ReportDayuuid values.
                        report.ReportDayuuid = MyTools.NewGuid();
                        // Slot 0 holds the date. If any mapped index is beyond the number of
                        // fields in a short row, this indexing throws IndexOutOfRangeException and
                        // the read stops; rows before it have already been delivered to the
                        // callback.
                        report.RDateTime = MyConvert.ToDateTime(fields[columns[0]], "");
                        // Slots 3 to 8 give the plan, group and phone identity. Numeric values
                        // pass through MyConvert, while names are stored as the raw field text
                        // without trimming.
                        report.PlanID = MyConvert.ToLong(fields[columns[3]]);
                        report.PlanName = fields[columns[4]];
                        report.GroupID = MyConvert.ToLong(fields[columns[5]]);
                        report.GroupName = fields[columns[6]];
                        report.PhoneID = MyConvert.ToLong(fields[columns[7]]);
                        report.Phone = fields[columns[8]];
                        report.RImpression = MyConvert.ToLong(fields[columns[9]]);
                        report.RClick = MyConvert.ToLong(fields[columns[10]]);
                        report.RCost = MyConvert.ToDouble(fields[columns[11]]);
                        // The division is done in decimal because the counts are long, and integer
                        // division would give 0 whenever clicks are fewer than impressions. For
                        // example, 3 clicks over 200 impressions gives 0.015, which is scaled by
                        // MyTools.CtrMultiples and cast to long, dropping any fraction. With zero
                        // impressions the result is 0, avoiding DivideByZeroException.
                        report.RCtr = (report.RImpression == 0) ? 0 : (long)(((decimal)(report.RClick) / (decimal)(report.RImpression)) * (decimal)MyTools.CtrMultiples);
                        // CPC is taken from the file as given, not derived from cost and clicks.
                        report.RCpc = MyConvert.ToDouble(fields[columns[12]]);
                        // CPM is cost per thousand impressions in double arithmetic; for example,
                        // cost 5.0 over 2000 impressions gives 5.0 / 2000 * 1000 = 2.5. The zero
                        // check stores 0 instead of NaN or infinity.
                        report.RCpm = (report.RImpression == 0) ? 0 : report.RCost / report.RImpression * 1000;
                        // Every row from this reader is tagged with the Phone item type.
                        report.RType = (long)ShenmaEnum.ReportItemType.Phone;
                        // With a null callback the whole file is still parsed, but each row is
                        // dropped.
                        if (callback != null)
                        {
                            callback.Invoke(report);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取关键词报表
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="aEncoding"></param>
        /// <param name="callback"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GetKeywordReports(ISettingItem currentUser, string fileName, Encoding aEncoding, ReportCallBack callback)
        {
            // Same early return for a missing path. This is the only public reader in the class,
            // so it is the one that code outside the class can call directly.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            ReadCSV csv = new ReadCSV();
            // A path to a file that does not exist makes the StreamReader constructor throw
            // FileNotFoundException before any row is read or any callback runs.
            using (StreamReader reader = new StreamReader(fileName, aEncoding))
            {
                bool isHeader = true;
                // Keyword files use the same thirteen-slot layout as the phone reader, with slots
                // 7 and 8 holding the keyword id and text.
                int[] columns = new int[13];
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    // Each physical line is parsed on its own, so a quoted field containing a line
                    // break would be split across two rows.
                    string[] fields = csv.GetReadLine(line);
                    if (fields == null || fields.Length == 0)
                    {
                        continue;
                    }
                    int count = 0;
                    int i;
                    if (isHeader)
                    {
                        count = fields.Length;
                        for (i = 0; i < count; i++)
                        {
                            string header; if ((header = fields[i]) != null)
                            {
                                // KeywordHeaders is a cache separate from the phone one, built
                                // from its own resource entries the first time a keyword header
                                // cell is examined.
                                if (CodeLookupTables.KeywordHeaders == null)
                                {
                                    Dictionary<string, int> map = new Dictionary<string, int>(13);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200962), 0);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200970), 1);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200982), 2);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200990), 3);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201006), 4);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201018), 5);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201034), 6);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201046), 7);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201060), 8);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201070), 9);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201080), 10);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201090), 11);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201098), 12);
                                    CodeLookupTables.KeywordHeaders = map;
                                }
                                int position;
                                // An unrecognised or misspelt header leaves its slot at 0, so the
                                // related value silently comes from the first column rather than
                                // failing.
                                if (CodeLookupTables.KeywordHeaders.TryGetValue(header, out position))
                                {
                                    // The dictionary only holds the values 0 to 12, so every
                                    // successful lookup lands in one of these cases and never
                                    // writes outside columns.
                                    switch (position)
                                    {
                                        case 0:
                                            {
                                                columns[0] = i;
                                                break;
                                            }
                                        case 1:
                                            {
                                                columns[1] = i;
                                                break;
                                            }
                                        case 2:
                                            {
                                                columns[2] = i;
                                                break;
                                            }
                                        case 3:
                                            {
                                                columns[3] = i;
                                                break;
                                            }
                                        case 4:
                                            {
                                                columns[4] = i;
                                                break;
                                            }
                                        case 5:
                                            {
                                                columns[5] = i;
                                                break;
                                            }
                                        case 6:
                                            {
                                                columns[6] = i;
                                                break;
                                            }
                                        case 7:
                                            {
                                                columns[7] = i;
                                                break;
                                            }
                                        case 8:
                                            {
                                                columns[8] = i;
                                                break;
                                            }
                                        case 9:
                                            {
                                                columns[9] = i;
                                                break;
                                            }
                                        case 10:
                                            {
                                                columns[10] = i;
                                                break;
                                            }
                                        case 11:
                                            {
                                                columns[11] = i;
                                                break;
                                            }
                                        case 12:
                                            {
                                                columns[12] = i;
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        // From here on, rows are data, including any repeated header line further
                        // down the file.
                        isHeader = false;
                    }
                    else
                    {
                        MReportDay report = new MReportDay();
                        // MyConvert.ToLong turns the account id from the settings item into the
                        // numeric Accountid stored on every keyword row.
                        report.Accountid = MyConvert.ToLong(currentUser.AccountID);
                        report.AccountName = currentUser.AccountName;
                        report.Accountuuid = currentUser.AccountUuid;
                        report.ReportDayuuid = MyTools.NewGuid();
                        report.RDateTime = MyConvert.ToDateTime(fields[columns[0]], "");
                        report.PlanID = MyConvert.ToLong(fields[columns[3]]);
                        report.PlanName = fields[columns[4]];
                        report.GroupID = MyConvert.ToLong(fields[columns[5]]);
                        report.GroupName = fields[columns[6]];
                        // The keyword id and name take the place of the phone fields; all other
                        // fields are read from the same slots as in the phone reader.
                        report.KeywordID = MyConvert.ToLong(fields[columns[7]]);
                        report.KeywordName = fields[columns[8]];
                        report.RImpression = MyConvert.ToLong(fields[columns[9]]);
                        report.RClick = MyConvert.ToLong(fields[columns[10]]);
                        report.RCost = MyConvert.ToDouble(fields[columns[11]]);
                        // The CTR formula is identical across all five readers. Changing the scale
                        // here alone would make keyword CTR values incomparable with the other
                        // report kinds.
                        report.RCtr = (report.RImpression == 0) ? 0 : (long)(((decimal)(report.RClick) / (decimal)(report.RImpression)) * (decimal)MyTools.CtrMultiples);
                        report.RCpc = MyConvert.ToDouble(fields[columns[12]]);
                        // Cost and impressions come from slots 11 and 9; with no impressions, CPM
                        // is forced to 0.
                        report.RCpm = (report.RImpression == 0) ? 0 : report.RCost / report.RImpression * 1000;
                        // Every row from this reader is tagged with the Keyword item type.
                        report.RType = (long)ShenmaEnum.ReportItemType.Keyword;
                        // Rows reach the caller one at a time in file order, as each line is
                        // parsed.
                        if (callback != null)
                        {
                            callback.Invoke(report);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// 获取创意报表
        /// </summary>
        /// <param name="currentUser"></param>
        /// <param name="fileName"></param>
        /// <param name="aEncoding"></param>
        /// <param name="callback"></param>
        /// <param name="itemType"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadIdeaReports(ISettingItem currentUser, string fileName, Encoding aEncoding, ReportCallBack callback, ShenmaEnum.ReportItemType itemType)
        {
            // A missing path means no rows and no callback invocations.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            ReadCSV csv = new ReadCSV();
            using (StreamReader reader = new StreamReader(fileName, aEncoding))
            {
                bool isHeader = true;
                // Creative files use the same thirteen-slot layout, with slots 7 and 8 holding the
                // creative id and title.
                int[] columns = new int[13];
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    // Lines are split one at a time by the shared parser instance; empty results
                    // are skipped below.
                    string[] fields = csv.GetReadLine(line);
                    if (fields == null || fields.Length == 0)
                    {
                        continue;
                    }
                    int count = 0;
                    int i;
                    if (isHeader)
                    {
                        count = fields.Length;
                        for (i = 0; i < count; i++)
                        {
                            string header; if ((header = fields[i]) != null)
                            {
                                // IdeaHeaders is cached independently of the other header maps.
                                // Once it is set, a change to the resource strings does not reach
                                // this reader, because the map is not rebuilt while the field is
                                // non-null.
                                if (CodeLookupTables.IdeaHeaders == null)
                                {
                                    Dictionary<string, int> map = new Dictionary<string, int>(13);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201114), 0);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201122), 1);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201134), 2);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201142), 3);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201158), 4);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201170), 5);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201186), 6);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201198), 7);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201210), 8);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201218), 9);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201228), 10);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201238), 11);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201246), 12);
                                    CodeLookupTables.IdeaHeaders = map;
                                }
                                int position;
                                // Any header text missing from the map is skipped, and the slot it
                                // would have filled keeps index 0.
                                if (CodeLookupTables.IdeaHeaders.TryGetValue(header, out position))
                                {
                                    // The later of two identical headers overwrites the earlier
                                    // index, so duplicate columns resolve to the rightmost one.
                                    switch (position)
                                    {
                                        case 0:
                                            {
                                                columns[0] = i;
                                                break;
                                            }
                                        case 1:
                                            {
                                                columns[1] = i;
                                                break;
                                            }
                                        case 2:
                                            {
                                                columns[2] = i;
                                                break;
                                            }
                                        case 3:
                                            {
                                                columns[3] = i;
                                                break;
                                            }
                                        case 4:
                                            {
                                                columns[4] = i;
                                                break;
                                            }
                                        case 5:
                                            {
                                                columns[5] = i;
                                                break;
                                            }
                                        case 6:
                                            {
                                                columns[6] = i;
                                                break;
                                            }
                                        case 7:
                                            {
                                                columns[7] = i;
                                                break;
                                            }
                                        case 8:
                                            {
                                                columns[8] = i;
                                                break;
                                            }
                                        case 9:
                                            {
                                                columns[9] = i;
                                                break;
                                            }
                                        case 10:
                                            {
                                                columns[10] = i;
                                                break;
                                            }
                                        case 11:
                                            {
                                                columns[11] = i;
                                                break;
                                            }
                                        case 12:
                                            {
                                                columns[12] = i;
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        // The header is read only once per file; subsequent rows are converted
                        // into reports.
                        isHeader = false;
                    }
                    else
                    {
                        // Each creative row becomes an independent report object handed to the
                        // callback.
                        MReportDay report = new MReportDay();
                        report.Accountid = MyConvert.ToLong(currentUser.AccountID);
                        report.AccountName = currentUser.AccountName;
                        report.Accountuuid = currentUser.AccountUuid;
                        report.ReportDayuuid = MyTools.NewGuid();
                        report.RDateTime = MyConvert.ToDateTime(fields[columns[0]], "");
                        report.PlanID = MyConvert.ToLong(fields[columns[3]]);
                        report.PlanName = fields[columns[4]];
                        report.GroupID = MyConvert.ToLong(fields[columns[5]]);
                        report.GroupName = fields[columns[6]];
                        // IdeaTitle takes the raw text of slot 8 with no trimming or conversion.
                        report.IdeaID = MyConvert.ToLong(fields[columns[7]]);
                        report.IdeaTitle = fields[columns[8]];
                        report.RImpression = MyConvert.ToLong(fields[columns[9]]);
                        report.RClick = MyConvert.ToLong(fields[columns[10]]);
                        report.RCost = MyConvert.ToDouble(fields[columns[11]]);
                        // Same decimal CTR. For example, 0 clicks over 500 impressions gives 0,
                        // and 500 clicks over 500 gives exactly one times CtrMultiples.
                        report.RCtr = (report.RImpression == 0) ? 0 : (long)(((decimal)(report.RClick) / (decimal)(report.RImpression)) * (decimal)MyTools.CtrMultiples);
                        report.RCpc = MyConvert.ToDouble(fields[columns[12]]);
                        // RImpression is promoted to double, so cost 1.5 over 3 impressions gives
                        // 0.5 * 1000 = 500.
                        report.RCpm = (report.RImpression == 0) ? 0 : report.RCost / report.RImpression * 1000;
                        // Unlike the other readers, the item type comes from the caller. One
                        // creative parser therefore serves whichever report kind itemType names,
                        // and its value is stored unchanged in RType.
                        report.RType = (long)itemType;
                        // A null callback means the parse runs to the end with no output.
                        if (callback != null)
                        {
                            callback.Invoke(report);
                        }
                    }
                }
            }
        }

        //子链报表

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadSublinkReports(ISettingItem currentUser, string fileName, Encoding aEncoding, ReportCallBack callback)
        {
            // Returns immediately for a null or empty path, so nothing is opened.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            ReadCSV csv = new ReadCSV();
            using (StreamReader reader = new StreamReader(fileName, aEncoding))
            {
                bool isHeader = true;
                // Sublink files share the thirteen-slot layout, with slots 7 and 8 carrying the
                // sublink id and text.
                int[] columns = new int[13];
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    // Parsing is per physical line, as in the other readers.
                    string[] fields = csv.GetReadLine(line);
                    if (fields == null || fields.Length == 0)
                    {
                        continue;
                    }
                    int count = 0;
                    int i;
                    if (isHeader)
                    {
                        count = fields.Length;
                        for (i = 0; i < count; i++)
                        {
                            string header; if ((header = fields[i]) != null)
                            {
                                // SublinkHeaders is built once from its own thirteen resource
                                // entries and then shared by every sublink file read in the
                                // process.
                                if (CodeLookupTables.SublinkHeaders == null)
                                {
                                    Dictionary<string, int> map = new Dictionary<string, int>(13);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201262), 0);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201270), 1);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201282), 2);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201290), 3);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201306), 4);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201318), 5);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201334), 6);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201346), 7);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201362), 8);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201374), 9);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201384), 10);
                                    map.Add(ResourceStrings.LookupStrings.GetString(201394), 11);
                                    // The last entry is added before the map is published. A throw
                                    // from any Add leaves the static field null, so a half-built
                                    // map is never stored.
                                    map.Add(ResourceStrings.LookupStrings.GetString(201402), 12);
                                    CodeLookupTables.SublinkHeaders = map;
                                }
                                int position;
                                // Header texts that do not match exactly are ignored; slots for
                                // them stay at index 0.
                                if (CodeLookupTables.SublinkHeaders.TryGetValue(header, out position))
                                {
                                    // Position is always within 0 to 12 here, matching the length
                                    // of columns.
                                    switch (position)
                                    {
                                        case 0:
                                            {
                                                columns[0] = i;
                                                break;
                                            }
                                        case 1:
                                            {
                                                columns[1] = i;
                                                break;
                                            }
                                        case 2:
                                            {
                                                columns[2] = i;
                                                break;
                                            }
                                        case 3:
                                            {
                                                columns[3] = i;
                                                break;
                                            }
                                        case 4:
                                            {
                                                columns[4] = i;
                                                break;
                                            }
                                        case 5:
                                            {
                                                columns[5] = i;
                                                break;
                                            }
                                        case 6:
                                            {
                                                columns[6] = i;
                                                break;
                                            }
                                        case 7:
                                            {
                                                columns[7] = i;
                                                break;
                                            }
                                        case 8:
                                            {
                                                columns[8] = i;
                                                break;
                                            }
                                        case 9:
                                            {
                                                columns[9] = i;
                                                break;
                                            }
                                        case 10:
                                            {
                                                columns[10] = i;
                                                break;
                                            }
                                        case 11:
                                            {
                                                columns[11] = i;
                                                break;
                                            }
                                        case 12:
                                            {
                                                columns[12] = i;
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        // Everything after the header row is handled as data.
                        isHeader = false;
                    }
                    else
                    {
                        // Each sublink row produces a fresh report with its own new identifier.
                        MReportDay report = new MReportDay();
                        report.Accountid = MyConvert.ToLong(currentUser.AccountID);
                        report.AccountName = currentUser.AccountName;
                        report.Accountuuid = currentUser.AccountUuid;
                        report.ReportDayuuid = MyTools.NewGuid();
                        report.RDateTime = MyConvert.ToDateTime(fields[columns[0]], "");
                        report.PlanID = MyConvert.ToLong(fields[columns[3]]);
                        report.PlanName = fields[columns[4]];
                        report.GroupID = MyConvert.ToLong(fields[columns[5]]);
                        report.GroupName = fields[columns[6]];
                        // The sublink id is converted with MyConvert.ToLong, while the sublink
                        // text from slot 8 is stored as it appears.
                        report.SublinkID = MyConvert.ToLong(fields[columns[7]]);
                        report.Sublink = fields[columns[8]];
                        report.RImpression = MyConvert.ToLong(fields[columns[9]]);
                        report.RClick = MyConvert.ToLong(fields[columns[10]]);
                        report.RCost = MyConvert.ToDouble(fields[columns[11]]);
                        // Decimal division and truncation to long, as in the other readers; with
                        // zero impressions CTR is 0.
                        report.RCtr = (report.RImpression == 0) ? 0 : (long)(((decimal)(report.RClick) / (decimal)(report.RImpression)) * (decimal)MyTools.CtrMultiples);
                        report.RCpc = MyConvert.ToDouble(fields[columns[12]]);
                        // CPM is computed in double from cost and impressions; with zero
                        // impressions it is 0 instead of infinity or NaN.
                        report.RCpm = (report.RImpression == 0) ? 0 : report.RCost / report.RImpression * 1000;
                        // Every row from this reader is tagged with the Sublink item type.
                        report.RType = (long)ShenmaEnum.ReportItemType.Sublink;
                        // Delivery is skipped when no callback is given, but parsing still
                        // continues.
                        if (callback != null)
                        {
                            callback.Invoke(report);
                        }
                    }
                }
            }
        }
        #region 获取日报表

        /// <summary>
        /// Reads the plan-level day report. NoInlining stops the JIT from inlining this method, so
        /// it always runs as its own stack frame.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ReadDayReports(ISettingItem currentUser, string fileName, Encoding aEncoding, ReportCallBack callback)
        {
            // A null or empty path yields no rows.
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            ReadCSV csv = new ReadCSV();
            using (StreamReader reader = new StreamReader(fileName, aEncoding))
            {
                bool isHeader = true;
                // Day files have eleven slots. There is no entity id and name pair, so
                // impressions, clicks, cost and CPC move down to slots 7 to 10.
                int[] columns = new int[11];
                while (true)
                {
                    string line = reader.ReadLine();
                    if (line == null)
                    {
                        break;
                    }
                    // A row that parses to nothing is skipped, and it never counts as the header.
                    string[] fields = csv.GetReadLine(line);
                    if (fields == null || fields.Length == 0)
                    {
                        continue;
                    }
                    int count = 0;
                    int i;
                    if (isHeader)
                    {
                        count = fields.Length;
                        for (i = 0; i < count; i++)
                        {
                            string header; if ((header = fields[i]) != null)
                            {
                                // DayHeaders is separate from the thirteen-slot caches and is
                                // built on first use.
                                if (CodeLookupTables.DayHeaders == null)
                                {
                                    // The map holds eleven distinct header texts. A duplicate
                                    // among them makes Add throw before DayHeaders is assigned, so
                                    // the next call retries the build.
                                    Dictionary<string, int> map = new Dictionary<string, int>(11);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200834), 0);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200842), 1);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200854), 2);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200862), 3);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200878), 4);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200890), 5);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200906), 6);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200918), 7);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200928), 8);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200938), 9);
                                    map.Add(ResourceStrings.LookupStrings.GetString(200946), 10);
                                    CodeLookupTables.DayHeaders = map;
                                }
                                int position;
                                // Only exact, case-sensitive matches assign a slot; other header
                                // cells are ignored.
                                if (CodeLookupTables.DayHeaders.TryGetValue(header, out position))
                                {
                                    // The day map only holds 0 to 10, so every hit lands in one of
                                    // these eleven cases.
                                    switch (position)
                                    {
                                        case 0:
                                            {
                                                columns[0] = i;
                                                break;
                                            }
                                        case 1:
                                            {
                                                columns[1] = i;
                                                break;
                                            }
                                        case 2:
                                            {
                                                columns[2] = i;
                                                break;
                                            }
                                        case 3:
                                            {
                                                columns[3] = i;
                                                break;
                                            }
                                        case 4:
                                            {
                                                columns[4] = i;
                                                break;
                                            }
                                        case 5:
                                            {
                                                columns[5] = i;
                                                break;
                                            }
                                        case 6:
                                            {
                                                columns[6] = i;
                                                break;
                                            }
                                        case 7:
                                            {
                                                columns[7] = i;
                                                break;
                                            }
                                        case 8:
                                            {
                                                columns[8] = i;
                                                break;
                                            }
                                        case 9:
                                            {
                                                columns[9] = i;
                                                break;
                                            }
                                        case 10:
                                            {
                                                columns[10] = i;
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                        // The header row is done, and later rows become plan-level reports.
                        isHeader = false;
                    }
                    else
                    {
                        MReportDay report = new MReportDay();
                        report.Accountid = MyConvert.ToLong(currentUser.AccountID);
                        report.AccountName = currentUser.AccountName;
                        report.Accountuuid = currentUser.AccountUuid;
                        report.ReportDayuuid = MyTools.NewGuid();
                        // Date, plan and group come from slots 0 and 3 to 6, the same places as in
                        // the thirteen-slot readers.
                        report.RDateTime = MyConvert.ToDateTime(fields[columns[0]], "");
                        report.PlanID = MyConvert.ToLong(fields[columns[3]]);
                        report.PlanName = fields[columns[4]];
                        report.GroupID = MyConvert.ToLong(fields[columns[5]]);
                        report.GroupName = fields[columns[6]];
                        // The metric slot numbers differ from the thirteen-slot readers, so code
                        // copied between these methods needs its indexes adjusted.
                        report.RImpression = MyConvert.ToLong(fields[columns[7]]);
                        report.RClick = MyConvert.ToLong(fields[columns[8]]);
                        report.RCost = MyConvert.ToDouble(fields[columns[9]]);
                        // Same decimal CTR, scaled by MyTools.CtrMultiples and truncated; with
                        // zero impressions it is 0.
                        report.RCtr = (report.RImpression == 0) ? 0 : (long)(((decimal)(report.RClick) / (decimal)(report.RImpression)) * (decimal)MyTools.CtrMultiples);
                        // CPC is read from slot 10 as given.
                        report.RCpc = MyConvert.ToDouble(fields[columns[10]]);
                        // For example, cost 12.0 over 4000 impressions gives 3.0; with zero
                        // impressions CPM is 0.
                        report.RCpm = (report.RImpression == 0) ? 0 : report.RCost / report.RImpression * 1000;
                        // Every row from this reader is tagged with the Plan item type.
                        report.RType = (long)ShenmaEnum.ReportItemType.Plan;
                        // Rows go to the callback in file order; a null callback discards them.
                        if (callback != null)
                        {
                            callback.Invoke(report);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
