// Stand-in for the missing report engine: the dictionary items the designer's data window and
// property grid show besides connections, data sources and parameters (relations, totals, system
// variables, cube sources), and the lookups they use.
using System;
using System.Linq;

namespace FastReport
{
    public abstract partial class Base
    {
        /// <summary>Whether an object is this object's parent, or a parent of its parent.</summary>
        public bool HasParent(Base obj)
        {
            for (Base b = Parent; b != null; b = b.Parent)
                if (b == obj)
                    return true;
            return false;
        }
    }
}

namespace FastReport.Data
{
    /// <summary>A parent-child link between two data sources.</summary>
    public partial class Relation : DataComponentBase
    {
        public DataSourceBase ParentDataSource { get; set; }
        public DataSourceBase ChildDataSource { get; set; }
    }

    /// <summary>The relations of a dictionary.</summary>
    public class RelationCollection : ObjectCollection<Relation>
    {
        public RelationCollection(Base owner) : base(owner) { }

        /// <summary>The relation of an alias, or null.</summary>
        public Relation FindByAlias(string alias) =>
            this.FirstOrDefault(r => string.Equals(r.Alias, alias, StringComparison.OrdinalIgnoreCase));
    }

    /// <summary>A total that report preparation sums up; here a named entry of the dictionary.</summary>
    public partial class Total : Base { }

    /// <summary>A value the engine gives while it prepares a report, such as the page number.</summary>
    public partial class SystemVariable : Base { }

    /// <summary>A source of cube data (an OLAP cube) that report objects may refer to.</summary>
    public abstract partial class CubeSourceBase : DataComponentBase { }

    public abstract partial class DataSourceBase
    {
        /// <summary>The name by which expressions refer to the data source.</summary>
        public string GetFullName() => Alias != "" ? Alias : Name;

        /// <summary>Reads the columns of the data source when it has none yet.</summary>
        public virtual void InitSchema() { }
    }

    public partial class TableDataSource
    {
        public override void InitSchema()
        {
            if (Table == null && Connection != null)
                Connection.FillTable(this);
        }
    }

    public partial class Dictionary
    {
        private RelationCollection relations;
        private ObjectCollection<Total> totals;
        private ObjectCollection<SystemVariable> systemVariables;

        public RelationCollection Relations => relations ?? (relations = new RelationCollection(this));

        public ObjectCollection<Total> Totals => totals ?? (totals = new ObjectCollection<Total>(this));

        /// <summary>The variables the engine fills while it prepares a report.</summary>
        public ObjectCollection<SystemVariable> SystemVariables
        {
            get
            {
                if (systemVariables == null)
                {
                    systemVariables = new ObjectCollection<SystemVariable>(this);
                    foreach (string name in new[] { "Page", "TotalPages", "Date", "Row#" })
                        systemVariables.Add(new SystemVariable { Name = name });
                }
                return systemVariables;
            }
        }
    }
}
