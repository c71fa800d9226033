// Stand-in for the missing report engine (Windows Forms side): what the designer's connection wizard
// (DataConnectionEditor/ConnectionEditorForm) asks of connections, data sources and the dictionary.
using System.Linq;

namespace FastReport.Data
{
    public abstract partial class DataConnectionBase
    {
        /// <summary>What tells this connection from others of its kind: its type and where it reads.</summary>
        public virtual string GetConnectionId() => GetType().Name + ": " + ConnectionString;

        /// <summary>Whether tables are read through SQL queries (so that the user may add a query as a table).</summary>
        public virtual bool IsSqlBased => false;

        /// <summary>Reads every table the connection offers; the tables' columns come with them.</summary>
        public void CreateAllTables(bool initSchema) => CreateAllTables();

        /// <summary>Adds the relations the connection knows between its tables; these connections know none.</summary>
        public virtual void CreateRelations() { }

        /// <summary>Forgets the connection's tables.</summary>
        public void Clear() => Tables.Clear();

        public void Dispose() => Clear();
    }

    public partial class CsvDataConnection
    {
        public override string GetConnectionId() => GetType().Name + ": " + CsvFile;
    }

    public partial class MsSqlDataConnection
    {
        public override bool IsSqlBased => true;
    }

    public partial class TableDataSource
    {
        /// <summary>Takes the data source out of its connection.</summary>
        public void Dispose() => Connection?.Tables.Remove(this);
    }

    public partial class Dictionary
    {
        /// <summary>The name if no object of the dictionary has it, else the name followed by the first free number.</summary>
        public string CreateUniqueName(string name) => Unique(name, AllObjects.Select(o => o.Name));

        /// <summary>The alias if no data source has it, else the alias followed by the first free number.</summary>
        public string CreateUniqueAlias(string alias) => Unique(alias, AllObjects.OfType<DataComponentBase>().Select(o => o.Alias));

        private static string Unique(string name, System.Collections.Generic.IEnumerable<string> taken)
        {
            System.Collections.Generic.HashSet<string> names = new System.Collections.Generic.HashSet<string>(taken);
            if (!names.Contains(name))
                return name;
            int i = 1;
            while (names.Contains(name + i))
                i++;
            return name + i;
        }
    }
}
