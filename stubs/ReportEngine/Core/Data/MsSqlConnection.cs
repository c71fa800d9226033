// Stand-in for the missing report engine: a connection to MS SQL Server through System.Data.SqlClient
// (.NET Framework only: the net8.0 build has no SqlClient). Each table data source runs its
// SelectCommand, or reads its whole table; report parameters named in the command as @Name are
// passed as command parameters.
#if NETFRAMEWORK
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;

namespace FastReport.Data
{
    /// <summary>A connection to an MS SQL Server database.</summary>
    public partial class MsSqlDataConnection : DataConnectionBase
    {
        /// <summary>Seconds a command may run.</summary>
        public int CommandTimeout { get; set; } = 30;

        protected override IEnumerable<DataTable> ReadTables()
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                return Tables.Select(t => Read(connection, t)).ToList();
            }
        }

        public override void FillTable(TableDataSource source)
        {
            using (SqlConnection connection = new SqlConnection(ConnectionString))
            {
                connection.Open();
                source.Table = Read(connection, source);
            }
        }

        private DataTable Read(SqlConnection connection, TableDataSource source)
        {
            string sql = source.SelectCommand != "" ? source.SelectCommand : "SELECT * FROM [" + source.TableName.Replace("]", "]]") + "]";
            using (SqlCommand command = new SqlCommand(sql, connection) { CommandTimeout = CommandTimeout })
            {
                Report report = Report;
                if (report != null)
                    foreach (Match m in Regex.Matches(sql, @"@(\w+)"))
                    {
                        Parameter p = report.Parameters[m.Groups[1].Value];
                        if (p != null && !command.Parameters.Contains("@" + p.Name))
                            command.Parameters.AddWithValue("@" + p.Name, p.Value ?? DBNull.Value);
                    }
                DataTable table = new DataTable(source.TableName);
                using (SqlDataAdapter adapter = new SqlDataAdapter(command))
                    adapter.Fill(table);
                return table;
            }
        }
    }
}
#endif
