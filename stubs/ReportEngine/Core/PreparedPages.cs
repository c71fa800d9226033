// Stand-in for the missing report engine: the prepared pages of a report, each holding the
// report objects at their places on paper, and their file (.fpx).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using FastReport.Utils;

namespace FastReport.Preview
{
    /// <summary>One prepared page: its paper and its objects, in pixels from the paper's top left corner.</summary>
    public partial class PreparedPage : Base
    {
        public float PaperWidth { get; set; } = 210;
        public float PaperHeight { get; set; } = 297;
        public bool Landscape { get; set; }

        public ObjectCollection<ReportComponentBase> Objects { get; }

        public PreparedPage() { Objects = new ObjectCollection<ReportComponentBase>(this); }

        public float WidthInPixels => PaperWidth * Units.Millimeters;
        public float HeightInPixels => PaperHeight * Units.Millimeters;

        public override bool AddChild(Base child)
        {
            if (!(child is ReportComponentBase c))
                return false;
            Objects.Add(c);
            return true;
        }

        public override IEnumerable<Base> GetChildObjects() => Objects;
    }

    /// <summary>The pages of a prepared report.</summary>
    public partial class PreparedPages : List<PreparedPage>
    {
        private readonly Report report;

        public PreparedPages(Report report) { this.report = report; }

        public new void Add(PreparedPage page)
        {
            page.Parent = report;
            base.Add(page);
        }

        public void Save(string fileName)
        {
            using (FileStream stream = File.Create(fileName))
                Save(stream);
        }

        public void Save(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = doc.CreateElement("PreparedPages");
            foreach (PreparedPage page in this)
                root.AppendChild(FrxSerializer.Write(page, doc));
            doc.AppendChild(root);
            doc.Save(stream);
        }

        public void Load(string fileName)
        {
            using (FileStream stream = File.OpenRead(fileName))
                Load(stream);
        }

        public void Load(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            if (doc.DocumentElement.Name != "PreparedPages")
                throw new FormatException("Not a prepared report file: the root element is " + doc.DocumentElement.Name);
            Clear();
            List<Action> fixups = new List<Action>();
            foreach (XmlElement e in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
            {
                PreparedPage page = new PreparedPage();
                Add(page);
                FrxSerializer.Read(page, e, fixups);
            }
        }
    }
}
