using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Text;
using Pro.Bll.ImportExport;
using Pro.Bll.Shenma;
using Pro.DalSqlite.Common;
using Pro.Model;
using Pro.Model.Enum;
using Pro.Model.Shenma;
using Xunit;
using static Pro.Model.Enum.BaseEnum;

namespace Pro.Tests.ShenmaModule
{
    /// <summary>
    /// A keyword file with one bad row: the good rows make their plan, group and keywords, the
    /// bad row is refused with its reason in the result column and written to the result file.
    /// </summary>
    public class KeywordImportTests : IDisposable
    {
        private readonly DBKey key = new DBKey { Type = DBType.Shenma, Key = (800000000 + new Random().Next(1, 99999999)).ToString() };
        private readonly string file = Path.Combine(Path.GetTempPath(), "shenma-import-" + Guid.NewGuid().ToString("N") + ".csv");

        public KeywordImportTests()
        {
            Assert.True(ManagerFile.InitDataBase(key));
        }

        public void Dispose()
        {
            ManagerConnection.DeleteDataBase(key);
            SQLiteConnection.ClearAllPools();
            if (File.Exists(file)) File.Delete(file);
        }

        [Fact]
        public void TheBadRowIsReportedAndTheOthersAreImported()
        {
            File.WriteAllText(file,
                "推广计划名称,推广单元名称,关键词,出价,匹配模式,访问URL\r\n" +
                "鲜花,玫瑰,红玫瑰,1.50,精确,http://www.example.com/rose\r\n" +
                "鲜花,玫瑰,白玫瑰,abc,精确,http://www.example.com/rose\r\n" +
                "鲜花,百合,香水百合,2,广泛,\r\n", new UTF8Encoding(true));

            ImportOperat import = new ImportOperat(file, DBType.WLP, "卧龙平台", DBType.WLP, ImportType.AddOrEdit, DataType.Keyword, key, null, null, Describe2Enum.Extend);
            import.Parse();

            Assert.Equal(3, import.TotalCount);
            Assert.Equal(2, import.SuccessCount);
            Assert.Equal(ImportOperatBase.ResultHeader, import.CvsHeaders.Last());
            Assert.Equal(ImportOperatBase.Success, import.LiCsvData[0].Last());
            Assert.StartsWith("失败", import.LiCsvData[1].Last());
            Assert.Contains("出价", import.LiCsvData[1].Last());

            List<VKeyWord> keywords = BKeyWord.GetList(key, null);
            Assert.Equal(new[] { "红玫瑰", "香水百合" }, keywords.Select(k => k.KeyWord).OrderBy(k => k).ToArray());
            Assert.All(keywords, k => Assert.Equal(ShenmaEnum.OnlineType.Add, k.Tag));
            Assert.Equal(1.5, keywords.Single(k => k.KeyWord == "红玫瑰").Price);
            Assert.Single(BPlan.GetList(key, null));
            Assert.Equal(2, BGroup.GetList(key, null).Count);
            Assert.Single(import.AddPlan);

            string result = ImportAdapter.ExportToCSV(import.CvsHeaders, import.LiCsvData);
            try
            {
                string text = File.ReadAllText(result, Encoding.UTF8);
                Assert.Contains("白玫瑰", text);
                Assert.Contains("失败", text);
            }
            finally
            {
                File.Delete(result);
            }
        }
    }
}
