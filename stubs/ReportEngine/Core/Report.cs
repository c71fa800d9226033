// Stand-in for the missing report engine: the Report itself (load, save, data, prepare, export).
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using FastReport.Data;
using FastReport.Export;
using FastReport.Preview;

namespace FastReport
{
    /// <summary>Descriptive information saved with a report.</summary>
    public partial class ReportInfo
    {
        public string Name { get; set; } = "";
        public string Author { get; set; } = "";
        public string Description { get; set; } = "";
    }

    /// <summary>A report: pages, dictionary, and the prepared pages made from them.</summary>
    [System.ComponentModel.ToolboxItem(true)]
    public partial class Report : Base, IDisposable
    {
        public Report()
        {
            Pages = new ObjectCollection<PageBase>(this);
            Dictionary = new Dictionary { Parent = this };
            PreparedPages = new PreparedPages(this);
        }

        public ObjectCollection<PageBase> Pages { get; }

        public Dictionary Dictionary { get; private set; }

        public ReportInfo ReportInfo { get; } = new ReportInfo();

        /// <summary>The prepared pages of the last Prepare, or of a loaded .fpx file.</summary>
        public PreparedPages PreparedPages { get; }

        /// <summary>The file the report was loaded from or saved to.</summary>
        public string FileName { get; set; } = "";

        /// <summary>The report's parameters (those of its dictionary).</summary>
        public ObjectCollection<Parameter> Parameters => Dictionary.Parameters;

        /// <summary>Every named object of the report: pages, bands, objects and dictionary items.</summary>
        public ObjectCollection AllNamedObjects => new ObjectCollection(AllObjects.Where(o => o.Name != ""));

        public override bool AddChild(Base child)
        {
            switch (child)
            {
                case PageBase p: Pages.Add(p); return true;
                case Dictionary d: d.Parent = this; Dictionary = d; return true;
                case Style s: Styles.Add(s); return true;
            }
            return false;
        }

        public override IEnumerable<Base> GetChildObjects() => Styles.Cast<Base>().Concat(new Base[] { Dictionary }).Concat(Pages);

        public override void RemoveChild(Base child)
        {
            Pages.Remove(child as PageBase);
            Styles.Remove(child as Style);
        }

        /// <summary>The report's script; the stand-in keeps it as text and runs none.</summary>
        public string ScriptText { get; set; } = "";

        /// <summary>Empties the report.</summary>
        public void Clear()
        {
            Pages.Clear();
            Styles.Clear();
            Dictionary = new Dictionary { Parent = this };
            PreparedPages.Clear();
        }

        public void Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                Load(stream);
            FileName = fileName;
        }

        public void Load(Stream stream)
        {
            Clear();
            FrxSerializer.Load(this, stream);
            Dictionary.ReRegisterData();
        }

        public void LoadFromString(string text)
        {
            using (MemoryStream stream = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text)))
                Load(stream);
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream);
            FileName = fileName;
        }

        public void Save(Stream stream) => FrxSerializer.Save(this, stream);

        public string SaveToString()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                Save(stream);
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>Saves the prepared pages (.fpx).</summary>
        public void SavePrepared(string fileName) => PreparedPages.Save(fileName);

        public void SavePrepared(Stream stream) => PreparedPages.Save(stream);

        /// <summary>Loads prepared pages (.fpx) in place of preparing them.</summary>
        public void LoadPrepared(string fileName) => PreparedPages.Load(fileName);

        public void LoadPrepared(Stream stream) => PreparedPages.Load(stream);

        /// <summary>Builds the prepared pages from the pages and the data.</summary>
        public bool Prepare()
        {
            new ReportEngine(this).Run();
            return PreparedPages.Count > 0;
        }

        /// <summary>Prepares in two calls, as server code does: the first builds the prepared pages, which the stand-in's engine finishes in the same pass.</summary>
        public void PreparePhase1() => Prepare();

        public void PreparePhase2() { }

        public void Export(ExportBase export, Stream stream) => export.Export(this, stream);

        public void Export(ExportBase export, string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Export(export, stream);
        }

        public void SetParameterValue(string name, object value)
        {
            Parameter p = Parameters[name];
            if (p == null)
            {
                p = new Parameter { Name = name };
                Parameters.Add(p);
            }
            p.Value = value;
        }

        public object GetParameterValue(string name) => Parameters[name]?.Value;

        /// <summary>Finds a data source by alias or name.</summary>
        public DataSourceBase GetDataSource(string alias) => Dictionary.FindDataSource(alias);

        /// <summary>The data registered in code, by name: it stays with the report when a file is loaded.</summary>
        internal List<KeyValuePair<string, DataTable>> RegisteredData { get; } = new List<KeyValuePair<string, DataTable>>();

        public void RegisterData(DataTable table, string name)
        {
            RegisteredData.RemoveAll(r => r.Key == name);
            RegisteredData.Add(new KeyValuePair<string, DataTable>(name, table));
            Dictionary.RegisterData(table, name);
        }

        /// <summary>Registers each table of a DataSet under its table name.</summary>
        public void RegisterData(DataSet data)
        {
            foreach (DataTable t in data.Tables)
                RegisterData(t, t.TableName);
        }

        public void RegisterData(DataSet data, string name) => RegisterData(data);

        public void Dispose() => PreparedPages.Clear();
    }
}
