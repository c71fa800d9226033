// Stand-in for the missing report engine's object writer and reader over the designer's settings
// tree (XmlItem): the connection wizard keeps its remembered connections with them. An object is
// written as an item named after its type whose properties are the object's (as in an .frx).
using System;
using System.Collections.Generic;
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

    public class FRWriter : IDisposable
    {
        private readonly XmlItem root;

        public FRWriter(XmlItem root) { this.root = root; }

        /// <summary>The name of the items written for the next objects (unused by report objects, named after their type).</summary>
        public string ItemName { get; set; } = "";

        /// <summary>Whether an object's children are written with it.</summary>
        public bool SaveChildren { get; set; } = true;

        /// <summary>Lets an object write itself into the root item.</summary>
        public void Write(IFRSerializable obj) => obj.Serialize(this);

        /// <summary>Adds an item for a report object to the root item.</summary>
        public void Write(Base obj)
        {
            XmlElement e = FrxSerializer.Write(obj, new XmlDocument());
            if (!SaveChildren)
                foreach (XmlElement child in e.ChildNodes.OfType<XmlElement>().ToList())
                    e.RemoveChild(child);
            root.Items.Add(XmlItem.Read(e));
        }

        public void Dispose() { }
    }

    public class FRReader : IDisposable
    {
        private readonly XmlItem root;
        private int index = -1;

        public FRReader(Report report, XmlItem root)
        {
            Report = report;
            this.root = root;
        }

        public Report Report { get; }

        /// <summary>Lets an object read itself from the root item.</summary>
        public void Read(IFRSerializable obj) => obj.Deserialize(this);

        /// <summary>Steps to the next item of the root; false after the last.</summary>
        public bool NextItem() => ++index < root.Items.Count;

        /// <summary>The report object the current item holds, or null when its type is not known.</summary>
        public Base Read()
        {
            XmlElement e = root.Items[index].Write(new XmlDocument());
            Type type = typeof(Base).Assembly.GetTypes()
                .Where(t => t.Name == e.Name && typeof(Base).IsAssignableFrom(t) && !t.IsAbstract)
                .OrderBy(t => (t.Namespace ?? "").StartsWith("FastReport") ? 0 : 1).FirstOrDefault();
            if (type == null)
                return null;
            Base obj = (Base)Activator.CreateInstance(type);
            List<Action> fixups = new List<Action>();
            FrxSerializer.Read(obj, e, fixups);
            fixups.ForEach(a => a());
            return obj;
        }

        public void Dispose() { }
    }
}
