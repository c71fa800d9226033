// Stand-in for the missing report engine: a connection whose connection string carries JSON text;
// every array of objects in the JSON becomes a table.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using System.Text.Json;

namespace FastReport.Data.JsonConnection
{
    /// <summary>Builds and reads the connection string of a JSON connection.</summary>
    public class JsonDataSourceConnectionStringBuilder : DbConnectionStringBuilder
    {
        public JsonDataSourceConnectionStringBuilder() { }

        public JsonDataSourceConnectionStringBuilder(string connectionString) { ConnectionString = connectionString; }

        /// <summary>The JSON text itself.</summary>
        public string Json
        {
            get => TryGetValue("Json", out object v) ? v as string : "";
            set => this["Json"] = value;
        }
    }

    /// <summary>A connection over JSON text: a table per array of objects, named by its property ("JSON" at the root).</summary>
    public partial class JsonDataSourceConnection : DataConnectionBase
    {
        protected override IEnumerable<DataTable> ReadTables()
        {
            string json = new JsonDataSourceConnectionStringBuilder(ConnectionString).Json;
            List<DataTable> tables = new List<DataTable>();
            if (!string.IsNullOrWhiteSpace(json))
                using (JsonDocument doc = JsonDocument.Parse(json))
                    Collect(doc.RootElement, "JSON", tables);
            return tables;
        }

        private static void Collect(JsonElement e, string name, List<DataTable> tables)
        {
            if (e.ValueKind == JsonValueKind.Object)
            {
                foreach (JsonProperty p in e.EnumerateObject())
                    Collect(p.Value, p.Name, tables);
            }
            else if (e.ValueKind == JsonValueKind.Array)
            {
                if (tables.All(t => t.TableName != name))
                    tables.Add(ToTable(e, name));
                foreach (JsonElement item in e.EnumerateArray())
                    if (item.ValueKind == JsonValueKind.Object)
                        foreach (JsonProperty p in item.EnumerateObject())
                            if (p.Value.ValueKind == JsonValueKind.Array)
                                Collect(p.Value, p.Name, tables);
            }
        }

        private static DataTable ToTable(JsonElement array, string name)
        {
            DataTable table = new DataTable(name);
            foreach (JsonElement item in array.EnumerateArray())
            {
                if (item.ValueKind != JsonValueKind.Object)
                {
                    if (!table.Columns.Contains("Value"))
                        table.Columns.Add("Value", typeof(object));
                    table.Rows.Add(Scalar(item));
                    continue;
                }
                DataRow row = table.NewRow();
                foreach (JsonProperty p in item.EnumerateObject())
                {
                    if (p.Value.ValueKind == JsonValueKind.Array || p.Value.ValueKind == JsonValueKind.Object)
                        continue;
                    if (!table.Columns.Contains(p.Name))
                        table.Columns.Add(p.Name, typeof(object));
                    row[p.Name] = Scalar(p.Value) ?? DBNull.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static object Scalar(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.String: return e.GetString();
                case JsonValueKind.Number:
                    return e.TryGetInt64(out long l) ? (object)l : decimal.Parse(e.GetRawText(), NumberStyles.Float, CultureInfo.InvariantCulture);
                case JsonValueKind.True: return true;
                case JsonValueKind.False: return false;
                default: return null;
            }
        }
    }
}
