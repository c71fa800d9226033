// The query builder's model, missing from the project's files: the query the SQL builder
// (SqlBuilder/SqlQueryBuilder.cs) turns into a SELECT, its columns and joins, the fields of a
// table (DataSourceFields/SourceTable.cs) and the SQL words the builder writes.
using System.Collections.Generic;
using DataSourceFields;
using FastReport.FastQueryBuilder;
using SqlEnums;

namespace FastReport.FastQueryBuilder
{
    /// <summary>A field of a table of the query.</summary>
    internal class Field
    {
        public string Name;
        public System.Type DataType;
        public SourceTable Table;

        /// <summary>The field's quoted name after its table's alias, such as O.[Amount] with quotes "[]".</summary>
        public string GetFullName(string quotes) =>
            Table.Alias + "." + quotes[0] + Name + quotes[1];

        /// <summary>The field as a join condition names it. A table is named by its alias in the FROM or
        /// JOIN clause that brings it in, so both a table named before and one named by this join
        /// (newTable) are qualified by the alias.</summary>
        public string GetQualifiedName(string quotes, bool newTable) => GetFullName(quotes);

        public override string ToString() => Name;
    }
}

namespace SqlBuilder
{
    /// <summary>How a join is written: as a JOIN clause, or as a condition of the WHERE clause.</summary>
    internal enum JoinType { Inner, Where }

    /// <summary>A column of the query's SELECT list.</summary>
    internal class QueryColumn
    {
        public QueryColumn(Field field) { Field = field; }

        public Field Field { get; }

        /// <summary>The name the column gets in the result; empty keeps the field's name.</summary>
        public string Alias { get; set; } = "";

        /// <summary>The aggregate function over the column, or null.</summary>
        public SqlFunc? Function { get; set; }

        /// <summary>ASC or DESC to sort by the column, or null.</summary>
        public string SortOrder { get; set; }

        /// <summary>The condition after the column in the WHERE clause, such as " > @MinAmount"; empty for none.</summary>
        public string Filter { get; set; } = "";

        public string GetFullName(string quotes) => Field.GetFullName(quotes);
        public string GetAlias() => Alias;
        public string GetFunction() => Function?.ToString();
        public string GetSortOrder() => SortOrder;
        public string GetFilter() => Filter;
    }

    /// <summary>A join of two tables on a pair of fields.</summary>
    internal class JoinDefinition
    {
        public Field Source;
        public Field Target;
        public JoinType JoinType;
        public QueryEnums.ComparisonOperator Operator;
    }

    /// <summary>A query: its tables (the first one is the FROM table), joins, columns and groups.</summary>
    internal class QueryDefinition
    {
        public List<SourceTable> Tables { get; } = new List<SourceTable>();
        public List<JoinDefinition> Joins { get; } = new List<JoinDefinition>();
        public List<QueryColumn> Columns { get; } = new List<QueryColumn>();
        public List<QueryColumn> GroupedColumns { get; } = new List<QueryColumn>();
    }

    /// <summary>The SQL words of the query: [0] the sort orders, [1] the comparison operators in the
    /// order of QueryEnums.ComparisonOperator.</summary>
    internal static class SqlKeywords
    {
        public static readonly string[][] Keywords =
        {
            new[] { "ASC", "DESC" },
            new[] { "=", "<>", ">", ">=", "<", "<=", "LIKE", "NOT LIKE" }
        };
    }
}

namespace DataModel
{
    /// <summary>The query designer's data source that a table of the query belongs to
    /// (SourceTable.Owner); nothing here reads it.</summary>
    internal class DataSource { }
}
