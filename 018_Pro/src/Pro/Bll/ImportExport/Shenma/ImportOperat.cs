using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using Pro.API.Shenma;
using Pro.Bll.Shenma;
using Pro.Common;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using static Pro.Model.Enum.BaseEnum;

namespace Pro.Bll.ImportExport
{
    /// <summary>
    /// The database the import window works on (set by the window before it starts an import).
    /// </summary>
    public static class ImportDBTools
    {
        public static DBKey DbKey { get; set; }
    }

    /// <summary>
    /// How the import describes a row in its result file.
    /// </summary>
    public enum Describe2Enum
    {
        /// <summary>The result of each row is written in an extra column at the end.</summary>
        Extend,
        /// <summary>Only the rows that failed are kept.</summary>
        Simple
    }

    /// <summary>
    /// The region names an import accepts: each province with its cities.
    /// </summary>
    public static class RegionList
    {
        public static Dictionary<string, List<string>> Province_City
        {
            get
            {
                Dictionary<string, List<string>> result = new Dictionary<string, List<string>>();
                foreach (MRegionCodeItem province in RegionManagerV3.AllRegionList.Where(r => r.arealevel == "1"))
                    result[province.areaname] = RegionManagerV3.GetCityRegionsByCode(province.areacode).Select(c => c.areaname).ToList();
                return result;
            }
        }
    }

    /// <summary>
    /// Writes the rows of an import result (with their result column) to a CSV file.
    /// </summary>
    public static class ImportAdapter
    {
        /// <summary>Writes the rows to a new file in the temp folder and returns its path.</summary>
        public static string ExportToCSV(List<string> headers, List<List<string>> rows)
        {
            string path = Path.Combine(Path.GetTempPath(), "导入结果_" + DateTime.Now.ToString("yyyyMMddHHmmssfff") + ".csv");
            StringBuilder text = new StringBuilder();
            text.AppendLine(string.Join(",", (headers ?? new List<string>()).Select(Quote)));
            foreach (List<string> row in rows ?? new List<List<string>>()) text.AppendLine(string.Join(",", row.Select(Quote)));
            File.WriteAllText(path, text.ToString(), new UTF8Encoding(true));
            return path;
        }

        private static string Quote(string value)
        {
            value = value ?? "";
            return value.IndexOfAny(new[] { ',', '"', '\n', '\r' }) >= 0 ? "\"" + value.Replace("\"", "\"\"") + "\"" : value;
        }
    }

    /// <summary>
    /// The common side of the CSV imports: reading the file (first line = headers), the events
    /// of the progress window and the result of each row (an extra column "导入结果").
    /// </summary>
    public abstract class ImportOperatBase
    {
        public const string ResultHeader = "导入结果";
        public const string Success = "成功";

        protected ImportOperatBase(string filePath, DBKey key)
        {
            FilePath = filePath;
            Key = key;
            CvsHeaders = new List<string>();
            LiCsvData = new List<List<string>>();
        }

        public string FilePath { get; private set; }
        public DBKey Key { get; private set; }

        /// <summary>The headers of the file, with the result column added.</summary>
        public List<string> CvsHeaders { get; private set; }

        /// <summary>The rows of the file, each with its result added.</summary>
        public List<List<string>> LiCsvData { get; private set; }

        public int TotalCount { get; private set; }
        public int SuccessCount { get; private set; }
        public int CurruntValue { get; private set; }

        public event EventHandler ProgressBegin;
        public event EventHandler ProgressChanged;
        public event EventHandler ProgressCompleted;
        public event Action<Exception, string> ExceptionAbortEvent;

        /// <summary>
        /// Reads the file, then imports its rows on a worker thread; ProgressBegin is raised on
        /// the calling thread (the progress window), ProgressCompleted when every row is done.
        /// </summary>
        public void StartParsing()
        {
            try
            {
                Read();
            }
            catch (Exception ex)
            {
                Abort(ex, "读取文件失败：" + ex.Message);
                return;
            }
            Thread worker = new Thread(Run) { IsBackground = true };
            worker.Start();
            Raise(ProgressBegin);
        }

        /// <summary>Reads the file and imports every row on the calling thread.</summary>
        public void Parse()
        {
            Read();
            Run();
        }

        private void Read()
        {
            List<List<string>> lines = CsvLines(File.ReadAllText(FilePath, Encoding.UTF8));
            if (lines.Count == 0) throw new InvalidDataException("文件没有内容");
            CvsHeaders = lines[0].Select(h => h.Trim()).ToList();
            LiCsvData = lines.Skip(1).Where(l => l.Any(c => !string.IsNullOrWhiteSpace(c))).ToList();
            TotalCount = LiCsvData.Count;
        }

        private void Run()
        {
            try
            {
                int index = Header(ResultHeader);
                if (index < 0) CvsHeaders.Add(ResultHeader);
                Begin();
                foreach (List<string> row in LiCsvData)
                {
                    while (row.Count < CvsHeaders.Count - 1) row.Add("");
                    string result;
                    try
                    {
                        result = ImportRow(row);
                    }
                    catch (Exception ex)
                    {
                        result = "失败：" + ex.Message;
                    }
                    if (string.IsNullOrEmpty(result)) result = Success;
                    if (result == Success) SuccessCount++;
                    if (index >= 0 && index < row.Count) row[index] = result; else row.Add(result);
                    CurruntValue++;
                    Raise(ProgressChanged);
                }
                End();
                Raise(ProgressCompleted);
            }
            catch (Exception ex)
            {
                Abort(ex, "导入失败：" + ex.Message);
            }
        }

        /// <summary>Called before the first row.</summary>
        protected virtual void Begin()
        {
        }

        /// <summary>Imports one row; returns Success (or null) or the reason it failed.</summary>
        protected abstract string ImportRow(List<string> row);

        /// <summary>Called after the last row.</summary>
        protected virtual void End()
        {
        }

        /// <summary>The position of a header (any of the names given), or -1.</summary>
        protected int Header(params string[] names)
        {
            for (int i = 0; i < CvsHeaders.Count; i++)
                if (names.Any(n => string.Equals(CvsHeaders[i], n, StringComparison.OrdinalIgnoreCase))) return i;
            return -1;
        }

        /// <summary>The value of a row under a header (any of the names given); empty when missing.</summary>
        protected string Cell(List<string> row, params string[] names)
        {
            int i = Header(names);
            return i >= 0 && i < row.Count ? (row[i] ?? "").Trim() : "";
        }

        private void Raise(EventHandler handler)
        {
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void Abort(Exception ex, string message)
        {
            Action<Exception, string> handler = ExceptionAbortEvent;
            if (handler != null) handler(ex, message);
        }

        /// <summary>Splits CSV text into rows of cells (quotes and doubled quotes understood).</summary>
        public static List<List<string>> CsvLines(string text)
        {
            List<List<string>> rows = new List<List<string>>();
            List<string> row = new List<string>();
            StringBuilder cell = new StringBuilder();
            bool quoted = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < text.Length && text[i + 1] == '"') { cell.Append('"'); i++; }
                    else if (c == '"') quoted = false;
                    else cell.Append(c);
                }
                else if (c == '"') quoted = true;
                else if (c == ',' || c == '\t') { row.Add(cell.ToString()); cell.Clear(); }
                else if (c == '\r') { }
                else if (c == '\n') { row.Add(cell.ToString()); cell.Clear(); rows.Add(row); row = new List<string>(); }
                else if (c != '\uFEFF') cell.Append(c);
            }
            if (cell.Length > 0 || row.Count > 0) { row.Add(cell.ToString()); rows.Add(row); }
            return rows;
        }
    }

    /// <summary>
    /// Imports a material file (CSV) into an account: reads each row, checks it, adds or edits
    /// the plan, group and keyword it names, and keeps the reason of each row that failed.
    /// Columns: 推广计划名称, 推广单元名称, 关键词, 出价, 匹配模式, 访问URL (the last three may be
    /// empty: the group's price, 精确, no url).
    /// </summary>
    public class ImportOperat : ImportOperatBase
    {
        private readonly ImportType importType;
        private readonly DBKey account;
        private List<VPlan> plans;
        private List<VGroup> groups;
        private List<VKeyWord> keywords;

        public ImportOperat(string filePath, DBType sourceType, string sourceName, DBType targetType, ImportType importType, DataType dataType, DBKey key, string planUuid, string groupUuid, Describe2Enum describe)
            : base(filePath, key)
        {
            this.importType = importType;
            account = ShenmaTables.AccountKey(key);
            SourceName = sourceName;
            AddPlan = new Dictionary<string, object>();
            AddGroup = new Dictionary<string, object>();
            EditPlan = new List<string>();
            EditGroupAndPlan = new Dictionary<string, string>();
        }

        public string SourceName { get; private set; }

        /// <summary>Province and its cities, for region columns.</summary>
        public Dictionary<string, List<string>> Province_city { get; set; }

        /// <summary>Plans added (uuid to MPlan).</summary>
        public Dictionary<string, object> AddPlan { get; private set; }

        /// <summary>Plans whose rows were edited.</summary>
        public List<string> EditPlan { get; private set; }

        /// <summary>Groups added (uuid to MGroup).</summary>
        public Dictionary<string, object> AddGroup { get; private set; }

        /// <summary>Groups whose rows were edited (uuid to plan uuid).</summary>
        public Dictionary<string, string> EditGroupAndPlan { get; private set; }

        private bool MayAdd { get { return importType != ImportType.OnlyEdit; } }
        private bool MayEdit { get { return importType != ImportType.OnlyAdd; } }

        protected override void Begin()
        {
            plans = BPlan.GetList(account, null);
            groups = BGroup.GetList(account, null);
            keywords = BKeyWord.GetList(account, null);
        }

        protected override string ImportRow(List<string> row)
        {
            string planName = Cell(row, "推广计划名称", "推广计划", "计划名称");
            string groupName = Cell(row, "推广单元名称", "推广单元", "单元名称");
            string word = Cell(row, "关键词", "关键词名称");
            string priceText = Cell(row, "出价", "关键词出价");
            string matchText = Cell(row, "匹配模式", "匹配方式");
            string url = Cell(row, "访问URL", "访问url");
            if (planName.Length == 0) return "失败：推广计划名称不能为空";
            if (groupName.Length == 0) return "失败：推广单元名称不能为空";
            if (word.Length == 0) return "失败：关键词不能为空";
            if (word.Length > 40) return "失败：关键词不能超过40个字符";
            double price = 0;
            if (priceText.Length > 0 && (!double.TryParse(priceText, out price) || price < 0.01 || price > 999.99))
                return "失败：出价必须是0.01到999.99之间的数字";
            ShenmaEnum.MatchType match;
            if (!TryMatch(matchText, out match)) return "失败：匹配模式只能是精确、短语或广泛";
            if (url.Length > 0 && !(url.StartsWith("http://", StringComparison.OrdinalIgnoreCase) || url.StartsWith("https://", StringComparison.OrdinalIgnoreCase)))
                return "失败：访问URL必须以http://或https://开头";

            VPlan plan = plans.FirstOrDefault(p => p.PlanName == planName && p.Tag != ShenmaEnum.OnlineType.Delete);
            if (plan == null)
            {
                if (!MayAdd) return "失败：推广计划不存在";
                plan = new VPlan { Planuuid = MyTools.NewGuid(), PlanName = planName, Tag = ShenmaEnum.OnlineType.Add, Pause = ShenmaEnum.Status.enable, CreateTime = DateTime.Now, UpdateTime = DateTime.Now, RepeatTag = MyTools.GetRepeatTag(planName) };
                BPlan.Table(account).Insert(new[] { plan });
                plans.Add(plan);
                AddPlan[plan.Planuuid] = plan;
            }
            VGroup group = groups.FirstOrDefault(g => g.Planuuid == plan.Planuuid && g.GroupName == groupName && g.Tag != ShenmaEnum.OnlineType.Delete);
            if (group == null)
            {
                if (!MayAdd) return "失败：推广单元不存在";
                group = new VGroup { Groupuuid = MyTools.NewGuid(), Planuuid = plan.Planuuid, PlanID = plan.PlanId, GroupName = groupName, Price = price > 0 ? price : 1, Tag = ShenmaEnum.OnlineType.Add, Pause = ShenmaEnum.Status.enable, CreateTime = DateTime.Now, UpdateTime = DateTime.Now, RepeatTag = MyTools.GetRepeatTag(groupName) };
                BGroup.Table(account).Insert(new[] { group });
                groups.Add(group);
                AddGroup[group.Groupuuid] = group;
            }
            VKeyWord keyword = keywords.FirstOrDefault(k => k.Groupuuid == group.Groupuuid && k.KeyWord == word && k.Tag != ShenmaEnum.OnlineType.Delete);
            if (keyword == null)
            {
                if (!MayAdd) return "失败：关键词不存在";
                keyword = new VKeyWord
                {
                    KeyWorduuid = MyTools.NewGuid(),
                    Planuuid = plan.Planuuid,
                    PlanID = plan.PlanId,
                    Groupuuid = group.Groupuuid,
                    GroupID = group.GroupID,
                    KeyWord = word,
                    Price = price > 0 ? price : group.Price,
                    MatchType = match,
                    Url = url,
                    Pause = ShenmaEnum.Status.enable,
                    Tag = ShenmaEnum.OnlineType.Add,
                    CreateTime = DateTime.Now,
                    UpdateTime = DateTime.Now,
                    RepeatTag = MyTools.GetRepeatTag(word)
                };
                BKeyWord.Table(account).Insert(new[] { keyword });
                keywords.Add(keyword);
            }
            else
            {
                if (!MayEdit) return "失败：关键词已存在";
                if (price > 0) keyword.Price = price;
                if (matchText.Length > 0) keyword.MatchType = match;
                if (url.Length > 0) keyword.Url = url;
                if (keyword.Tag != ShenmaEnum.OnlineType.Add) keyword.Tag = ShenmaEnum.OnlineType.Update;
                keyword.UpdateTime = DateTime.Now;
                BKeyWord.Table(account).Update(new[] { keyword });
                if (!EditPlan.Contains(plan.Planuuid)) EditPlan.Add(plan.Planuuid);
                EditGroupAndPlan[group.Groupuuid] = plan.Planuuid;
            }
            return Success;
        }

        private static bool TryMatch(string text, out ShenmaEnum.MatchType match)
        {
            match = ShenmaEnum.MatchType.Shenma_MathType_Exacet;
            if (text.Length == 0 || text.Contains("精确")) return true;
            if (text.Contains("短语")) { match = ShenmaEnum.MatchType.Shenma_MathType_GroupCore; return true; }
            if (text.Contains("广泛")) { match = ShenmaEnum.MatchType.Shenma_MathType_Widely; return true; }
            return false;
        }
    }
}
