// Stand-in for the missing report engine: the report dictionary (connections, table data sources,
// columns, parameters, registered data) and row navigation while a report is prepared.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace FastReport.Data
{
    /// <summary>A named item of the dictionary that can be switched off.</summary>
    public abstract partial class DataComponentBase : Base
    {
        private string alias = "";

        /// <summary>The name the item is shown and referred to by; its Name when none is set.</summary>
        public string Alias { get => alias != "" ? alias : Name; set => alias = value ?? ""; }
        public bool Enabled { get; set; } = true;
    }

    /// <summary>A column of a data source.</summary>
    public partial class Column : DataComponentBase
    {
        public Type DataType { get; set; } = typeof(string);
    }

    /// <summary>A data source: named rows that data bands print.</summary>
    public abstract partial class DataSourceBase : DataComponentBase
    {
        private int rowIndex = -1;

        public ObjectCollection<Column> Columns { get; }

        protected DataSourceBase() { Columns = new ObjectCollection<Column>(this); }

        /// <summary>The rows to print, in order.</summary>
        protected abstract IList<DataRow> GetRows();

        public int RowCount => GetRows()?.Count ?? 0;

        /// <summary>The index of the current row, or -1 before the first.</summary>
        public int CurrentRowNo { get => rowIndex; internal set => rowIndex = value; }

        public DataRow CurrentRow
        {
            get
            {
                IList<DataRow> rows = GetRows();
                return rows != null && rowIndex >= 0 && rowIndex < rows.Count ? rows[rowIndex] : null;
            }
        }

        /// <summary>The current row's value of a column, by column name or alias.</summary>
        public object this[string column]
        {
            get
            {
                DataRow row = CurrentRow;
                if (row == null)
                    return null;
                Column c = Columns.FirstOrDefault(x => x.Alias == column) ?? Columns[column];
                string name = c?.Name ?? column;
                return row.Table.Columns.Contains(name) ? row[name] : null;
            }
        }

        public virtual void Init() { rowIndex = 0; }

        public void First() { rowIndex = 0; }
        public void Next() { rowIndex++; }
        public bool HasMoreRows => rowIndex < RowCount;

        public override bool AddChild(Base child)
        {
            if (!(child is Column c))
                return false;
            Columns.Add(c);
            return true;
        }

        public override IEnumerable<Base> GetChildObjects() => Columns;

        /// <summary>Adds a column for each column of a table that has none yet.</summary>
        protected void AddColumns(DataTable table)
        {
            foreach (DataColumn dc in table.Columns)
                if (Columns[dc.ColumnName] == null)
                    Columns.Add(new Column { Name = dc.ColumnName, Alias = dc.ColumnName, DataType = dc.DataType });
        }
    }

    /// <summary>A data source over one table of a connection, or over a registered DataTable.</summary>
    public partial class TableDataSource : DataSourceBase
    {
        private DataTable table;

        /// <summary>The name of the table in its connection.</summary>
        public string TableName { get; set; } = "";

        /// <summary>The query that fills the table; empty reads the whole table.</summary>
        public string SelectCommand { get; set; } = "";

        public DataConnectionBase Connection => Parent as DataConnectionBase;

        public DataTable Table
        {
            get => table;
            set
            {
                table = value;
                if (value != null)
                    AddColumns(value);
            }
        }

        protected override IList<DataRow> GetRows() => table?.Rows.Cast<DataRow>().ToList();

        public override void Init()
        {
            if (table == null && Connection != null)
                Connection.FillTable(this);
            base.Init();
        }
    }

    /// <summary>A connection to data: its connection string and the tables read through it.</summary>
    public abstract partial class DataConnectionBase : Base
    {
        public virtual string ConnectionString { get; set; } = "";

        public ObjectCollection<TableDataSource> Tables { get; }

        protected DataConnectionBase() { Tables = new ObjectCollection<TableDataSource>(this); }

        /// <summary>Reads every table the connection offers and adds a data source for each that has none.</summary>
        public virtual void CreateAllTables()
        {
            foreach (DataTable t in ReadTables())
            {
                TableDataSource ds = Tables.FirstOrDefault(x => x.TableName == t.TableName);
                if (ds == null)
                {
                    ds = new TableDataSource { Name = t.TableName, Alias = t.TableName, TableName = t.TableName };
                    Tables.Add(ds);
                }
                ds.Table = t;
            }
        }

        /// <summary>Fills one data source's table.</summary>
        public virtual void FillTable(TableDataSource source)
        {
            source.Table = ReadTables().FirstOrDefault(t => t.TableName == source.TableName);
        }

        /// <summary>All tables this connection reads.</summary>
        protected abstract IEnumerable<DataTable> ReadTables();

        public override bool AddChild(Base child)
        {
            if (!(child is TableDataSource t))
                return false;
            Tables.Add(t);
            return true;
        }

        public override IEnumerable<Base> GetChildObjects() => Tables;
    }

    /// <summary>A report parameter, referenced as [Name] in text.</summary>
    public partial class Parameter : Base
    {
        public Type DataType { get; set; } = typeof(string);

        public object Value { get; set; }

        public string Description { get; set; } = "";
    }

    /// <summary>The report's dictionary: connections, registered data sources and parameters.</summary>
    public partial class Dictionary : Base
    {
        public ObjectCollection<DataConnectionBase> Connections { get; }
        public ObjectCollection<DataSourceBase> DataSources { get; }
        public ObjectCollection<Parameter> Parameters { get; }

        public Dictionary()
        {
            Connections = new ObjectCollection<DataConnectionBase>(this);
            DataSources = new ObjectCollection<DataSourceBase>(this);
            Parameters = new ObjectCollection<Parameter>(this);
        }

        /// <summary>Every data source: those of the connections, then the registered ones.</summary>
        public IEnumerable<DataSourceBase> AllDataSources =>
            Connections.SelectMany(c => c.Tables).Cast<DataSourceBase>().Concat(DataSources);

        /// <summary>Finds a data source by alias or name.</summary>
        public DataSourceBase FindDataSource(string name) =>
            AllDataSources.FirstOrDefault(d => string.Equals(d.Alias, name, StringComparison.OrdinalIgnoreCase)) ??
            AllDataSources.FirstOrDefault(d => string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Registers again the data registered with the report, after the dictionary was loaded or cleared.</summary>
        public void ReRegisterData()
        {
            if (Report != null)
                foreach (KeyValuePair<string, DataTable> r in Report.RegisteredData)
                    RegisterData(r.Value, r.Key);
        }

        /// <summary>Registers a table under a name; a table registered again replaces its data.</summary>
        public TableDataSource RegisterData(DataTable table, string name)
        {
            TableDataSource ds = FindDataSource(name) as TableDataSource;
            if (ds == null)
            {
                ds = new TableDataSource { Name = name, Alias = name, TableName = table.TableName };
                DataSources.Add(ds);
            }
            if (ds.TableName == "")
                ds.TableName = table.TableName;
            ds.Table = table;
            return ds;
        }

        public override void RemoveChild(Base child)
        {
            Connections.Remove(child as DataConnectionBase);
            DataSources.Remove(child as DataSourceBase);
            Parameters.Remove(child as Parameter);
            Relations.Remove(child as Relation);
            Totals.Remove(child as Total);
        }

        public override bool AddChild(Base child)
        {
            switch (child)
            {
                case DataConnectionBase c: Connections.Add(c); return true;
                case DataSourceBase d: DataSources.Add(d); return true;
                case Parameter p: Parameters.Add(p); return true;
                case Relation r: Relations.Add(r); return true;
                case Total t: Totals.Add(t); return true;
            }
            return false;
        }

        public override IEnumerable<Base> GetChildObjects() =>
            Connections.Cast<Base>().Concat(DataSources).Concat(Relations).Concat(Parameters).Concat(Totals);
    }
}
