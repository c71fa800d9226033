// Stand-in for the missing report engine: what code that builds a report's dictionary uses:
// parameters nested in parameters and found or made by a dotted name ("Group.Item"), dictionary
// items that join the object given as their Parent, and a table data source's reference name and
// row type.
using System;
using System.Collections.Generic;

namespace FastReport.Data
{
    public partial class Parameter
    {
        private ObjectCollection<Parameter> parameters;

        public Parameter() { }

        public Parameter(string name) { Name = name; }

        public string Alias { get; set; } = "";

        /// <summary>The parameters nested in this one.</summary>
        public ObjectCollection<Parameter> Parameters => parameters ?? (parameters = new ObjectCollection<Parameter>(this));

        /// <summary>The dictionary or parameter this one stands in; setting it puts the parameter there.</summary>
        [System.ComponentModel.Browsable(false)]
        public new Base Parent
        {
            get => base.Parent;
            set => DataHelper.SetParent(this, value);
        }

        public override bool AddChild(Base child)
        {
            if (!(child is Parameter p))
                return false;
            Parameters.Add(p);
            return true;
        }

        public override void RemoveChild(Base child) => Parameters.Remove(child as Parameter);

        public override IEnumerable<Base> GetChildObjects() => Parameters;
    }

    public abstract partial class DataComponentBase
    {
        /// <summary>The object this one stands in; setting it puts the item there.</summary>
        [System.ComponentModel.Browsable(false)]
        public new Base Parent
        {
            get => base.Parent;
            set => DataHelper.SetParent(this, value);
        }
    }

    public partial class TableDataSource
    {
        /// <summary>The name of the registered data the source reads.</summary>
        public string ReferenceName { get; set; } = "";

        /// <summary>The type of the rows the source gives.</summary>
        public Type DataType { get; set; }
    }

    public static class DataHelper
    {
        /// <summary>Finds a parameter by its dotted name, making those on the way that are missing.</summary>
        public static Parameter CreateParameter(Dictionary dictionary, string complexName)
        {
            ObjectCollection<Parameter> level = dictionary.Parameters;
            Parameter p = null;
            foreach (string name in complexName.Split('.'))
            {
                p = level.FindByName(name);
                if (p == null)
                    level.Add(p = new Parameter(name));
                level = p.Parameters;
            }
            return p;
        }

        /// <summary>A parameter by its dotted name, or null.</summary>
        public static Parameter GetParameter(Dictionary dictionary, string complexName)
        {
            ObjectCollection<Parameter> level = dictionary.Parameters;
            Parameter p = null;
            foreach (string name in complexName.Split('.'))
            {
                p = level.FindByName(name);
                if (p == null)
                    return null;
                level = p.Parameters;
            }
            return p;
        }

        /// <summary>Moves an item from its parent to a new one.</summary>
        internal static void SetParent(Base item, Base parent)
        {
            Base old = item.Parent;
            if (parent == old)
                return;
            old?.RemoveChild(item);
            item.Parent = null;
            if (parent == null || !parent.AddChild(item))
                item.Parent = parent;
        }
    }
}

namespace FastReport
{
    public partial class Report
    {
        /// <summary>A parameter by its dotted name, or null.</summary>
        public Data.Parameter GetParameter(string complexName) => Data.DataHelper.GetParameter(Dictionary, complexName);
    }
}
