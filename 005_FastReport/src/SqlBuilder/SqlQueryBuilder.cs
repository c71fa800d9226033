/*
 * Turns a QueryDefinition into query text by joining the outputs of BuildSelect, BuildFrom,
 * BuildWhere, BuildGroupBy and BuildOrderBy in that order, each of which returns empty when it has
 * nothing to write. The public prefix is passed to every naming call and must be set before Build.
 * Build clears usedTables, BuildFrom adds the first table and BuildJoin adds each join target,
 * which lets BuildJoin tell the naming methods whether a table appears for the first time.
 */
using System;
using System.Collections.Generic;
using FastReport.Data;
using QueryTable = DataSourceFields.SourceTable;

namespace SqlBuilder
{
    class SqlQueryBuilder
    {
        private QueryDefinition query;

        public string prefix;
        /// <summary>
        /// Tables already written into the from part during the current Build; cleared at the start
        /// so repeated Build calls begin fresh.
        /// </summary>
        private List<QueryTable> usedTables = new List<QueryTable>();

        public SqlQueryBuilder(QueryDefinition query)
        {
            this.query = query;
        }

        public string Build()
        {
            usedTables.Clear();
            string s = "";

            s += BuildSelect();
            s += BuildFrom();
            s += BuildWhere();
            s += BuildGroupBy();
            s += BuildOrderBy();

            return s;
        }

        private string BuildGroupBy()
        {
            string s = string.Empty;
            foreach (QueryColumn column in query.GroupedColumns)
            {
                s += column.GetFullName(prefix) + StringDecoder.hu("LAAgAA==");
            }

            // Drops the last two characters, which is the separator written after the final
            // grouped column, and wraps the list with the section's leading text and line ending.
            if (s.Length > 0)
                return StringDecoder.hu("RwBSAE8AVQBQACAAQgBZACAA") + s.Substring(0, s.Length - 2) + StringDecoder.hu("DQAKAA==");
            else
                return string.Empty;
        }
        private string BuildOrderBy()
        {
            string s = string.Empty;
            foreach (QueryColumn column in query.Columns)
            {
                // A null sort order means the column is unsorted, so it is left out.
                if (column.GetSortOrder() != null)
                    s += column.GetFullName(prefix) + StringDecoder.hu("IAA=") + column.GetSortOrder() + StringDecoder.hu("LAAgAA==");
            }

            if (s.Length > 0)
                return StringDecoder.hu("TwBSAEQARQBSACAAQgBZACAA") + s.Substring(0, s.Length - 2) + StringDecoder.hu("DQAKAA==");
            else
                return string.Empty;
        }
        private string BuildSelect()
        {
            if (query.Columns.Count == 0)
                return string.Empty;

            string s = "";
            foreach (QueryColumn column in query.Columns)
            {
                string expr;
                // A non-null function wraps the column's full name in parentheses, and an alias is
                // added only when it is non-empty.
                if (column.GetFunction() != null)
                    expr = column.GetFunction() + '(' + column.GetFullName(prefix) + ')';
                else
                    expr = column.GetFullName(prefix);
                s += expr;

                if (column.GetAlias().Length != 0)
                    s += StringDecoder.hu("IABBAFMAIAA=") + column.GetAlias();
                s += StringDecoder.hu("LAAgAA==");

            }
            s = s.Substring(0, s.Length - 2);

            return StringDecoder.hu("UwBFAEwARQBDAFQAIAA=") + s + StringDecoder.hu("DQAKAA==");
        }

        private string BuildJoin(JoinDefinition join)
        {
            string s;

            // Each first-use flag is computed before the target is recorded. For example, with
            // Tables[0] = A and a join from A to B, A is already used (false) and B is not (true).
            // B is then added, so a later join naming B passes false.
            s = StringDecoder.hu("SQBOAE4ARQBSACAASgBPAEkATgAgAA==") + join.Target.Table.GetNameOrAlias(prefix, !usedTables.Contains(join.Target.Table)) +
                StringDecoder.hu("IABPAE4AIAA=") + join.Source.GetQualifiedName(prefix, !usedTables.Contains(join.Source.Table)) +
                StringDecoder.hu("IAA9ACAA") + join.Target.GetQualifiedName(prefix, !usedTables.Contains(join.Target.Table)) +
                StringDecoder.hu("DQAKAA==");

            usedTables.Add(join.Target.Table);
            return s;
        }

        private string BuildFrom()
        {
            // With no tables, the joins are skipped as well.
            if (query.Tables.Count == 0)
                return string.Empty;

            string s = query.Tables[0].GetQuotedNameWithAlias(prefix) + StringDecoder.hu("IAA=");
            usedTables.Add(query.Tables[0]);

            // A Where-type join only adds its target table, using the same separator as between
            // columns, and BuildWhere writes its condition. Such targets are not added to
            // usedTables.
            foreach (JoinDefinition join in query.Joins)
            {
                if (join.JoinType != JoinType.Where)
                    s += BuildJoin(join);
                else
                    s += StringDecoder.hu("LAAgAA==") + join.Target.Table.GetQuotedNameWithAlias(prefix);
            }
            return StringDecoder.hu("RgBSAE8ATQAgAA==") + s + StringDecoder.hu("DQAKAA==");
        }

        private string BuildWhere()
        {
            string s = string.Empty;
            foreach (QueryColumn column in query.Columns)
            {
                // The filter text is appended directly after the column name, so it must supply
                // everything that follows the name.
                if (column.GetFilter() != string.Empty)
                    s += column.GetFullName(prefix) + column.GetFilter() + StringDecoder.hu("IABBAE4ARAAgAA==");
            }

            if (query.Joins.Count != 0)
            {
                foreach (JoinDefinition join in query.Joins)
                {
                    string op = string.Empty;
                    if (join.JoinType == JoinType.Where)
                    {
                        // Looks up the operator text in the second SqlKeywords.Keywords row, using
                        // the numeric value of join.Operator as the index.
                        op = SqlKeywords.Keywords[1][(int)join.Operator];
                        s += join.Source.GetFullName(prefix) + StringDecoder.hu("IAA=") + op + StringDecoder.hu("IAA=") + join.Target.GetFullName(prefix) + StringDecoder.hu("IABBAE4ARAAgAA==");
                    }
                }
            }

            if (s != string.Empty)
            {
                // Removes the last five characters, which is where the joiner added after the
                // final condition sits.
                s = s.Substring(0, s.Length - 5);
                return StringDecoder.hu("VwBIAEUAUgBFACAA") + s + StringDecoder.hu("DQAKAA==");
            }
            else return string.Empty;
        }
    }
}
