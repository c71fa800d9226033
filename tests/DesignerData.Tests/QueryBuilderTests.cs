/*
 * Tests the SQL text that SqlQueryBuilder makes from a QueryDefinition of tables, joins and
 * columns, and the tables and joins that SelectStatementParser reads from a quoted description.
 * Two helpers build each SourceTable over an in-memory DataTable and pick a table's field by name,
 * so queries are put together without a database. Generated SQL is checked either whole, from
 * pieces in clause order, or by the fragments that matter to a case.
 */
using System.Data;
using System.Linq;
using DataSourceFields;
using FastReport.Data;
using FastReport.FastQueryBuilder;
using SqlBuilder;
using SqlEnums;
using SqlModel;
using SqlParsing;
using Xunit;

namespace DesignerData.Tests
{
    public class QueryBuilderTests
    {
        /// <summary>
        /// Builds a source over a new DataTable named name, with each column added at the default
        /// type; the alias is what the builder writes before each column, as in "O.[ID]".
        /// </summary>
        private static SourceTable Table(string name, string alias, params string[] columns)
        {
            DataTable t = new DataTable(name);
            foreach (string c in columns)
                t.Columns.Add(c);
            return new SourceTable(new TableDataSource { Name = name, TableName = name, Table = t }) { Alias = alias };
        }

        /// <summary>
        /// Single throws when the table has no field of that name, so a misspelt column fails the
        /// test at once instead of producing wrong SQL.
        /// </summary>
        private static Field F(SourceTable t, string name) => t.GetFields().Single(x => x.Name == name);

        [Fact]
        public void ADeclaredSourceThatRegisteredDataFillsIsSelectedFromItsTable()
        {
            FastReport.Report report = new FastReport.Report();
            // The source is only declared in the report XML; RegisterData then fills it from the
            // DataSet table of the same name, and the source is wrapped with no alias set.
            report.LoadFromString(@"<Report><Dictionary><TableDataSource Name=""Orders"" /></Dictionary></Report>");
            DataSet data = new DataSet();
            data.Tables.Add("Orders").Columns.Add("ID");
            report.RegisterData(data);
            SourceTable orders = new SourceTable((TableDataSource)report.GetDataSource("Orders"));
            QueryDefinition query = new QueryDefinition();
            query.Tables.Add(orders);
            query.Columns.Add(new QueryColumn(F(orders, "ID")));
            // The two characters of the prefix open and close each quoted name; the expected
            // fragment is the quoted table name followed by the name again.
            Assert.Contains("\"Orders\" Orders", new SqlQueryBuilder(query) { prefix = "\"\"" }.Build());
        }

        [Fact]
        public void BuildsTheSelectOfTwoJoinedTablesWithACondition()
        {
            SourceTable orders = Table("Orders", "O", "ID", "CustomerID", "Amount");
            SourceTable customers = Table("Order Customers", "C", "ID", "Name");
            QueryDefinition query = new QueryDefinition();
            query.Tables.Add(orders);
            query.Tables.Add(customers);
            // An inner join of the orders' CustomerID to the customers' ID; its type and operator
            // are changed later in this same test.
            query.Joins.Add(new JoinDefinition { Source = F(orders, "CustomerID"), Target = F(customers, "ID"), JoinType = JoinType.Inner });
            query.Columns.Add(new QueryColumn(F(orders, "ID")));
            query.Columns.Add(new QueryColumn(F(customers, "Name")) { Alias = "Customer" });
            // The filter text carries its own leading space and operator, so it is appended
            // straight after the column, giving "O.[Amount] > @MinAmount"; Sum wraps the column
            // only in the select list.
            query.Columns.Add(new QueryColumn(F(orders, "Amount")) { Function = SqlFunc.Sum, Filter = " > @MinAmount", SortOrder = "DESC" });
            // Adding the first column to GroupedColumns puts "O.[ID]" into the grouping part of
            // the statement.
            query.GroupedColumns.Add(query.Columns[0]);

            // With prefix "[]" names are wrapped in brackets, which keeps the space in "[Order
            // Customers]" inside one name.
            string sql = new SqlQueryBuilder(query) { prefix = "[]" }.Build();

            // the SQL words are hidden strings, which the stand-in decoder leaves as they are
            string select = "UwBFAEwARQBDAFQAIAA=", comma = "LAAgAA==", alias = "IABBAFMAIAA=", line = "DQAKAA==", space = "IAA=";
            // Pieces are joined in clause order: select list, the from part with the joined table
            // and its on-condition, the column filter, then the grouping and the ordering, each
            // followed by a line break; several pieces reuse only a leading part of a constant
            // through Substring.
            Assert.Equal(
                select + "O.[ID]" + comma + "C.[Name]" + alias + "Customer" + comma + "Sum(O.[Amount])" + comma.Substring(0, 6) + line +
                "RgBSAE8ATQAgAA==" + "[Orders] O" + space + "SQBOAE4ARQBSACAASgBPAEkATgAgAA==" + "[Order Customers] C" +
                "IABPAE4AIAA=" + "O.[CustomerID]" + "IAA9ACAA" + "C.[ID]" + line + line +
                "VwBIAEUAUgBFACAA" + "O.[Amount] > @MinAmount" + "IABBAE4ARAAgAA==".Substring(0, 11) + line +
                "RwBSAE8AVQBQACAAQgBZACAA" + "O.[ID]" + comma.Substring(0, 6) + line +
                "TwBSAEQARQBSACAAQgBZACAA" + "O.[Amount]" + space + "DESC" + comma.Substring(0, 6) + line,
                sql);

            // a join written as a condition of the WHERE clause
            query.Joins[0].JoinType = JoinType.Where;
            // With the Where join type the tables are listed separated by a comma and the join's
            // operator appears as ">=" between the two fields.
            query.Joins[0].Operator = QueryEnums.ComparisonOperator.GreaterOrEqual;
            sql = new SqlQueryBuilder(query) { prefix = "[]" }.Build();
            Assert.Contains("[Orders] O" + space + comma + "[Order Customers] C", sql);
            Assert.Contains("O.[CustomerID]" + space + ">=" + space + "C.[ID]", sql);
        }

        [Fact]
        public void ParserReadsTheTablesAndJoinOfADescription()
        {
            // Each table is named after DataSource or NewTable with its quoted name and alias;
            // going by the assertions below, As and Procedure give the two sides of an inner,
            // equal join.
            SqlParserContext c = new SelectStatementParser().Parse(
                "DataSource \"Orders\" \"O\" NewTable \"Order Customers\" \"C\" As \"O\".\"CustomerID\" Procedure \"C\".\"ID\";");
            Assert.Empty(c.Errors);
            // Tables keep the order in which they appear in the description.
            Assert.Equal(new[] { "Orders O", "Order Customers C" }, c.Tables.Select(t => t.Name + " " + t.Alias));
            SqlParserContext.JoinCondition join = c.GetJoins().Single();
            Assert.Equal("Order Customers", join.Table);
            Assert.Equal(QueryEnums.JoinKind.Inner, join.GetJoinKind());
            Assert.Equal(QueryEnums.ComparisonOperator.Equal, join.GetOperator());
            Assert.Equal("O.CustomerID", join.GetFirstColumn().ToString());
            Assert.Equal("C.ID", join.GetSecondColumn().ToString());

            // an unknown operator adds no join but keeps the joined table
            c = new SelectStatementParser().Parse("DataSource \"A\" NewView \"B\" As \"A\".\"x\" Equals \"B\".\"y\"");
            // NewView adds its table just as NewTable does, even though its condition is rejected.
            Assert.Empty(c.GetJoins());
            Assert.Equal(new[] { "A", "B" }, c.Tables.Select(t => t.Name));
            Assert.Single(c.Errors);

            // other text is not a description
            Assert.Single(new SelectStatementParser().Parse("SELECT * FROM Orders").Errors);
        }
    }
}
