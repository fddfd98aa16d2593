using System.Collections.Generic;
using System.Data.SQLite;
using Pro.BidSqlite;
using Xunit;

namespace Pro.Tests.Foundation
{
    public class SqlWhereTests
    {
        static string Where(List<SqlWhere> wheres, List<SQLiteParameter> parameters, string before = null)
        {
            MySqlString sql = new MySqlString();
            if (before != null)
                sql.Append(before);
            MySQLTools.GetWhere(wheres, ref sql, ref parameters);
            return sql.ToString();
        }

        [Fact]
        public void RendersConditionsWithParametersAndSqlJoinWords()
        {
            var parameters = new List<SQLiteParameter>();
            string sql = Where(new List<SqlWhere>
            {
                new SqlWhere { ColumnName = "KeywordID", Search = SearchSign.EQUAL, Value = 7L },
                new SqlWhere { ColumnName = "Price", Search = SearchSign.GreaterThanOrEqual, Value = 1.5, Connection = ConnectionSign.与 },
                new SqlWhere { ColumnName = "State", Search = SearchSign.In, Value = new List<long> { 1, 2 }, Connection = ConnectionSign.Or },
            }, parameters);

            Assert.Equal(" WHERE KeywordID = @KeywordID_0 AND Price >= @Price_1 OR State IN ('1','2' ) ", sql);
            Assert.Equal(new[] { "KeywordID_0", "Price_1" }, parameters.ConvertAll(p => p.ParameterName));
            Assert.Equal(7L, parameters[0].Value);
        }

        [Fact]
        public void GroupsChildConditionsInBrackets()
        {
            var parameters = new List<SQLiteParameter>();
            string sql = Where(new List<SqlWhere>
            {
                new SqlWhere { Search = SearchSign.Default, Wheres = new List<SqlWhere>
                {
                    new SqlWhere { ColumnName = "A", Search = SearchSign.Equal, Value = 1 },
                    new SqlWhere { ColumnName = "B", Search = SearchSign.Equal, Value = 2, Connection = ConnectionSign.OR },
                } },
            }, parameters);

            Assert.Equal(" WHERE  ( A = @A_0_0 OR B = @B_0_1 ) ", sql);
        }

        [Fact]
        public void TextThatEndsInWhereGetsNoSecondWhereAndAlwaysACondition()
        {
            var parameters = new List<SQLiteParameter>();
            Assert.Equal("DELETE FROM Report Where 1=1 ", Where(null, parameters, "DELETE FROM Report Where "));
            Assert.Equal("DELETE FROM Report where  A = @A_0 ", Where(new List<SqlWhere> { new SqlWhere { ColumnName = "A", Search = SearchSign.Eq, Value = 1 } }, parameters, "DELETE FROM Report where "));
        }

        [Fact]
        public void SortWritesSqlWordsForEveryNameOfOrderAndCollate()
        {
            var sorts = new List<SqlSort>
            {
                new SqlSort { ColumnName = "Keyword", Order = Order.Descending, Collate = Collate.Chinese },
                new SqlSort { ColumnName = "Price", Order = Order.升序 },
            };
            Assert.Equal(" ORDER BY Keyword  COLLATE PinYin Desc,Price  Asc ", MySQLTools.SortToString(sorts));
            Assert.Equal("limit 20,10", MySQLTools.LimitToString(new SqlLimit { Index = 20, Length = 10 }));
        }
    }
}
