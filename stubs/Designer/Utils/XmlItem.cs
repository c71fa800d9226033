// Stand-in for the missing designer's settings tree: named items with string properties, kept
// in a file of the user's application data folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace FastReport.Utils
{
    public partial class XmlItem
    {
        private readonly Dictionary<string, string> props = new Dictionary<string, string>();

        public string Name { get; set; } = "";

        /// <summary>The item's text.</summary>
        public string Text { get; set; } = "";

        public List<XmlItem> Items { get; } = new List<XmlItem>();

        /// <summary>The child of that name, made when there is none.</summary>
        public XmlItem FindItem(string name)
        {
            XmlItem item = Items.FirstOrDefault(i => i.Name == name);
            if (item == null)
                Items.Add(item = new XmlItem { Name = name });
            return item;
        }

        /// <summary>A property's value, or an empty string when it is not set.</summary>
        public string GetProp(string name) => props.TryGetValue(name, out string v) ? v : "";

        public void SetProp(string name, string value) => props[name] = value;

        internal XmlElement Write(XmlDocument doc)
        {
            XmlElement e = doc.CreateElement(XmlConvert.EncodeLocalName(Name));
            foreach (KeyValuePair<string, string> p in props)
                e.SetAttribute(p.Key, p.Value);
            foreach (XmlItem i in Items)
                e.AppendChild(i.Write(doc));
            return e;
        }

        internal static XmlItem Read(XmlElement e)
        {
            XmlItem item = new XmlItem { Name = XmlConvert.DecodeName(e.Name) };
            foreach (XmlAttribute a in e.Attributes)
                item.props[a.Name] = a.Value;
            foreach (XmlElement c in e.ChildNodes.OfType<XmlElement>())
                item.Items.Add(Read(c));
            return item;
        }
    }
}
