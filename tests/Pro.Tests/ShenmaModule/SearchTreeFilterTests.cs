using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Pro.Bll.ImportExport;
using Pro.Bll.Shenma;
using Pro.Common.Attributes;
using Pro.DalSqlite.Common;
using Pro.Model;
using Pro.Model.Common;
using Pro.Model.Enum;
using Pro.Model.Event;
using Pro.Model.Shenma;
using Pro.Model.TreeModels;
using Pro.ProShenma.CommonClass;
using Pro.ProShenma.Manager;
using Xunit;
using static Pro.Model.Enum.BaseEnum;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// The Shenma editor's search tree (快速筛选) filters the keyword grid: a node's search, as the
    /// tree's selection hands it to the grid's filter, gives the grid's conditions.
    /// </summary>
    public class SearchTreeFilterTests : IDisposable
    {
        private readonly DBKey key = new DBKey { Type = DBType.Shenma, Key = (600000000 + new Random().Next(1, 99999999)).ToString() };
        private readonly string file = Path.Combine(Path.GetTempPath(), "shenma-search-" + Guid.NewGuid().ToString("N") + ".csv");

        public SearchTreeFilterTests()
        {
            Assert.True(ManagerFile.InitDataBase(key));
        }

        public void Dispose()
        {
            ManagerConnection.DeleteDataBase(key);
            SQLiteConnection.ClearAllPools();
            if (File.Exists(file)) File.Delete(file);
        }

        /// <summary>
        /// A downloaded plan 花卉 with groups 多肉 and 盆栽: 多肉植物 (deleted locally) and 多肉盆栽;
        /// then 多肉植物 and 康乃馨花束 are imported (new).
        /// </summary>
        private void Data()
        {
            BPlan.Table(key).Insert(new[] { new VPlan { Planuuid = "p1", PlanId = 11, PlanName = "花卉" } });
            BGroup.Table(key).Insert(new[]
            {
                new VGroup { Groupuuid = "g1", GroupID = 21, Planuuid = "p1", PlanID = 11, GroupName = "多肉", Price = 1 },
                new VGroup { Groupuuid = "g2", GroupID = 22, Planuuid = "p1", PlanID = 11, GroupName = "盆栽", Price = 1 }
            });
            VKeyWord deleted = new VKeyWord { KeyWorduuid = "k1", KeyWordID = 31, Planuuid = "p1", PlanID = 11, Groupuuid = "g1", GroupID = 21, KeyWord = "多肉植物", Price = 1, Tag = ShenmaEnum.OnlineType.Delete };
            deleted.RepeatTag = deleted.GetRepeatTag();
            VKeyWord online = new VKeyWord { KeyWorduuid = "k2", KeyWordID = 32, Planuuid = "p1", PlanID = 11, Groupuuid = "g2", GroupID = 22, KeyWord = "多肉盆栽", Price = 1 };
            online.RepeatTag = online.GetRepeatTag();
            BKeyWord.Table(key).Insert(new[] { deleted, online });

            File.WriteAllText(file,
                "推广计划名称,推广单元名称,关键词,出价,匹配模式,访问URL\r\n" +
                "花卉,多肉,多肉植物,1.50,精确,http://www.example.com/a\r\n" +
                "花卉,盆栽,康乃馨花束,2,广泛,\r\n", new UTF8Encoding(true));
            ImportOperat import = new ImportOperat(file, DBType.WLP, "卧龙平台", DBType.WLP, ImportType.AddOrEdit, DataType.Keyword, key, null, null, Describe2Enum.Extend);
            import.Parse();
            Assert.Equal(2, import.SuccessCount);
        }

        /// <summary>The search tree's nodes by name (a name under its parent's name for repeats).</summary>
        internal static Dictionary<string, TreeBaseModel> Nodes()
        {
            Dictionary<string, TreeBaseModel> nodes = new Dictionary<string, TreeBaseModel>();
            Stack<KeyValuePair<string, TreeBaseModel>> open = new Stack<KeyValuePair<string, TreeBaseModel>>();
            foreach (TreeBaseModel root in BShenmaSearch.GetSearchChildren(null)) open.Push(new KeyValuePair<string, TreeBaseModel>("", root));
            while (open.Count > 0)
            {
                KeyValuePair<string, TreeBaseModel> node = open.Pop();
                string name = node.Key + node.Value.Name;
                nodes[name] = node.Value;
                if (node.Value.LoadChildren == null) continue;
                foreach (TreeBaseModel child in node.Value.LoadChildren(node.Value)) open.Push(new KeyValuePair<string, TreeBaseModel>(node.Value.Name + "/", child));
            }
            return nodes;
        }

        /// <summary>The keyword grid's rows (word/tag) with the node selected in the search tree.</summary>
        private List<string> Words(TreeBaseModel node)
        {
            return BKeyWord.GetList(key, MainManager.GetFilterSql(DataType.Keyword, new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(node) }))
                .Select(k => k.KeyWord + (k.Tag == ShenmaEnum.OnlineType.Add ? "/新增" : k.Tag == ShenmaEnum.OnlineType.Delete ? "/删除" : "")).OrderBy(s => s, StringComparer.Ordinal).ToList();
        }

        [Fact]
        public void ASearchNodeFiltersTheKeywordGridByItsSearchType()
        {
            Data();
            Dictionary<string, TreeBaseModel> nodes = Nodes();

            Assert.Equal(new[] { "多肉植物/删除", "多肉植物/新增", "多肉盆栽", "康乃馨花束/新增" }, Words(nodes["快速筛选"]));
            Assert.Equal(new[] { "多肉植物/删除", "多肉植物/新增", "康乃馨花束/新增" }, Words(nodes["快速筛选/本地未发布的物料"]));
            Assert.Equal(new[] { "多肉植物/新增", "康乃馨花束/新增" }, Words(nodes["本地未发布的物料/新增"]));
            Assert.Empty(Words(nodes["本地未发布的物料/修改"]));
            Assert.Equal(new[] { "多肉植物/删除" }, Words(nodes["本地未发布的物料/删除"]));
            Assert.Empty(Words(nodes["快速筛选/有错误的物料"]));
        }

        [Fact]
        public void RepeatedKeywordsAndIdeasAreFoundInTheAccountsTables()
        {
            Data();
            Dictionary<string, TreeBaseModel> nodes = Nodes();

            string[] repeated = { "多肉植物/删除", "多肉植物/新增" };
            Assert.Equal(repeated, Words(nodes["快速筛选/重复关键词"]));
            Assert.Equal(repeated, Words(nodes["重复关键词/账户内重复"]));
            Assert.Equal(repeated, Words(nodes["重复关键词/计划内重复"]));
            Assert.Equal(repeated, Words(nodes["重复关键词/推广单元内重复"]));

            List<VIdea> ideas = new List<VIdea>
            {
                new VIdea { Ideauuid = "i1", Planuuid = "p1", Groupuuid = "g1", Title = "多肉植物批发", Description1 = "品种齐全", VisitUrl = "http://www.example.com/a" },
                new VIdea { Ideauuid = "i2", Planuuid = "p1", Groupuuid = "g1", Title = "多肉植物批发", Description1 = "品种齐全", VisitUrl = "http://www.example.com/a", Tag = ShenmaEnum.OnlineType.Add },
                new VIdea { Ideauuid = "i3", Planuuid = "p1", Groupuuid = "g2", Title = "盆栽花卉", Description1 = "当天送达", VisitUrl = "http://www.example.com/b" }
            };
            foreach (VIdea idea in ideas) idea.RepeatTag = idea.GetRepeatTag();
            BIdea.Table(key).Insert(ideas.ToArray());
            FilterEventArgs filter = new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(nodes["快速筛选/重复创意"]) };
            Assert.Equal(new[] { "i1", "i2" }, BIdea.GetList(key, MainManager.GetFilterSql(DataType.Idea, filter)).Select(i => i.Ideauuid).OrderBy(u => u).ToArray());
        }

        [Fact]
        public void TheEmptyGroupSearchesGiveTheGroupsWithoutKeywordsOrIdeas()
        {
            Data();
            BGroup.Table(key).Insert(new[] { new VGroup { Groupuuid = "g3", GroupID = 23, Planuuid = "p1", PlanID = 11, GroupName = "绿植", Price = 1 } });
            BIdea.Table(key).Insert(new[] { new VIdea { Ideauuid = "i1", Planuuid = "p1", Groupuuid = "g2", Title = "盆栽花卉" } });
            Dictionary<string, TreeBaseModel> nodes = Nodes();
            Func<string, string[]> groups = name => BGroup.GetList(key, MainManager.GetFilterSql(DataType.Group, new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(nodes[name]) }))
                .Select(g => g.Groupuuid).OrderBy(u => u).ToArray();
            Assert.Equal(new[] { "g3" }, groups("快速筛选/关键词为空的推广单元"));
            Assert.Equal(new[] { "g1", "g3" }, groups("快速筛选/创意为空的推广单元"));
        }

        [Fact]
        public void AnAdvancedTemplateOnTheFifthDescriptionKeepsItsComparison()
        {
            BSublink.Table(key).Insert(new[]
            {
                new VSublink { Sublinkuuid = "s1", Planuuid = "p1", Groupuuid = "g1", Description5 = "包邮", SublinkDevice = (ShenmaEnum.SublinkDevice)0 },
                new VSublink { Sublinkuuid = "s2", Planuuid = "p1", Groupuuid = "g1", Description5 = "特价", SublinkDevice = (ShenmaEnum.SublinkDevice)0 },
                new VSublink { Sublinkuuid = "s3", Planuuid = "p1", Groupuuid = "g1", Description5 = "包邮", SublinkDevice = (ShenmaEnum.SublinkDevice)1 }
            });
            // A saved template's node, as the search tree makes it (code 5).
            List<MSearchItem> items = new List<MSearchItem> { new MSearchItem { ColumnName = ESublink.Description5.ToString(), ColumnType = SearchColumnType.Sublink, Sign = SearchSign.Equal, ValueList = new List<string> { "包邮" } } };
            SearchTreeModel node = new SearchTreeModel(null, TreeItemType.ADSearchDetail, "描述5", "t1", items, 5);
            FilterEventArgs filter = new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(node) };
            Assert.Equal(new[] { "s1" }, BSublink.GetList(key, MainManager.GetFilterSql(DataType.Sublink, filter)).Select(l => l.Sublinkuuid).ToArray());
        }

        [Fact]
        public void AnAdvancedConditionOnASublinkColumnFiltersTheSublinkGrid()
        {
            BSublink.Table(key).Insert(new[]
            {
                new VSublink { Sublinkuuid = "s1", Planuuid = "p1", Groupuuid = "g1", Description1 = "包邮" },
                new VSublink { Sublinkuuid = "s2", Planuuid = "p1", Groupuuid = "g1", Description1 = "特价" }
            });
            // The row as the advanced search's column list writes it (MySearchContorlItem.MySearchModel).
            AttachSearchColumnDataAttribute column = EAdSearchColumns.SDescription1.AttachSearchColumnData();
            List<MSearchItem> items = new List<MSearchItem> { new MSearchItem { ColumnName = column.Name, ColumnType = column.Type, Sign = SearchSign.Equal, ValueList = new List<string> { "包邮" } } };
            FilterEventArgs filter = new FilterEventArgs { TemplateSearchs = BShenmaSearch.GetTemplateSearchs(new SearchTreeModel(null, TreeItemType.ADSearchDetail, "子链一", "t1", items, 5)) };
            Assert.Equal(new[] { "s1" }, BSublink.GetList(key, MainManager.GetFilterSql(DataType.Sublink, filter)).Select(l => l.Sublinkuuid).ToArray());
        }
    }
}
