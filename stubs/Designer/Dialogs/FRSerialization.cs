// Stand-in for the missing report engine's object writer and reader over the designer's settings
// tree (XmlItem): the connection wizard keeps its remembered connections with them, and the
// designer's clipboard copies report objects with them. An object is written as an item named after
// its type whose properties are the object's and whose items are its children (as in an .frx).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;

namespace FastReport.Utils
{
    /// <summary>An object that writes and reads itself through FRWriter and FRReader.</summary>
    public interface IFRSerializable
    {
        void Serialize(FRWriter writer);
        void Deserialize(FRReader reader);
    }

    /// <summary>What objects are written for; the clipboard takes what a report file takes.</summary>
    public enum SerializeTo { Report, Clipboard }

    public class FRWriter : IDisposable
    {
        private XmlItem root;
        private XmlItem current;

        public FRWriter(XmlItem root) { this.root = current = root; }

        /// <summary>A writer whose first object becomes the root of what Save writes.</summary>
        public FRWriter() { }

        public SerializeTo SerializeTo { get; set; }

        /// <summary>The name of the item being written.</summary>
        public string ItemName
        {
            get => current.Name;
            set => current.Name = value;
        }

        /// <summary>Whether an object's children are written with it.</summary>
        public bool SaveChildren { get; set; } = true;

        /// <summary>Lets an object write itself into the current item.</summary>
        public void Write(IFRSerializable obj) => obj.Serialize(this);

        /// <summary>Writes a report object as a new item below the current one (or as the root).</summary>
        public void Write(Base obj)
        {
            XmlItem item = new XmlItem { Name = obj.GetType().Name };
            if (root == null)
                root = item;
            else
                current.Items.Add(item);
            XmlItem parent = current;
            current = item;
            obj.Serialize(this);
            current = parent;
        }

        /// <summary>Writes a property of the current item.</summary>
        public void WriteStr(string name, string value) => current.SetProp(name, value);

        /// <summary>Fills the current item with an object's properties and, with SaveChildren, its children.</summary>
        internal void WriteObject(Base obj)
        {
            XmlElement e = FrxSerializer.Write(obj, new XmlDocument());
            foreach (XmlAttribute a in e.Attributes)
                current.SetProp(a.Name, a.Value);
            if (SaveChildren)
                foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>())
                    current.Items.Add(XmlItem.Read(child));
        }

        /// <summary>Writes the root item as an XML document.</summary>
        public void Save(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(root.Write(doc));
            doc.Save(stream);
        }

        public void Dispose() { }
    }

    public class FRReader : IDisposable
    {
        private XmlItem current;
        private int index = -1;

        public FRReader(Report report, XmlItem root)
        {
            Report = report;
            current = root;
        }

        /// <summary>A reader of what Load reads.</summary>
        public FRReader(Report report) { Report = report; }

        public Report Report { get; }

        public SerializeTo DeserializeFrom { get; set; }

        /// <summary>Reads an XML document written by FRWriter.Save; its root becomes the current item.</summary>
        public void Load(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            current = XmlItem.Read(doc.DocumentElement);
            index = -1;
        }

        /// <summary>Lets an object read itself from the current item.</summary>
        public void Read(IFRSerializable obj) => obj.Deserialize(this);

        /// <summary>Lets a report object read itself from the current item.</summary>
        public void Read(Base obj) => obj.Deserialize(this);

        /// <summary>A property of the current item, or an empty string.</summary>
        public string ReadStr(string name) => current.GetProp(name);

        /// <summary>Steps to the next item of the current one; false after the last.</summary>
        public bool NextItem() => ++index < current.Items.Count;

        /// <summary>The report object the item stepped to holds, or null when its type is not known.</summary>
        public Base Read()
        {
            XmlItem item = current.Items[index];
            Type type = FrxSerializer.FindType(item.Name);
            if (type == null)
                return null;
            Base obj = (Base)Activator.CreateInstance(type);
            XmlItem parent = current;
            int parentIndex = index;
            current = item;
            index = -1;
            obj.Deserialize(this);
            current = parent;
            index = parentIndex;
            return obj;
        }

        /// <summary>Reads an object's properties and children from the current item.</summary>
        internal void ReadObject(Base obj)
        {
            List<Action> fixups = new List<Action>();
            FrxSerializer.Read(obj, current.Write(new XmlDocument()), fixups);
            fixups.ForEach(a => a());
        }

        public void Dispose() { }
    }
}

namespace FastReport
{
    public abstract partial class Base
    {
        /// <summary>Writes the object's properties and children.</summary>
        public virtual void Serialize(Utils.FRWriter writer) => writer.WriteObject(this);

        /// <summary>Reads the object's properties and children.</summary>
        public virtual void Deserialize(Utils.FRReader reader) => reader.ReadObject(this);
    }
}
