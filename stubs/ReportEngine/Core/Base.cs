// Stand-in for the missing report engine: the object model's roots (Base, ComponentBase,
// ReportComponentBase) and the collections that hold report objects. Written from the project's
// callers; it holds only what they use.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace FastReport
{
    /// <summary>Horizontal alignment of text.</summary>
    public enum HorzAlign { Left, Center, Right, Justify }

    /// <summary>Vertical alignment of text.</summary>
    public enum VertAlign { Top, Center, Bottom }

    /// <summary>Root of every report object, a component: a name, a parent and child objects.</summary>
    [ToolboxItem(false)]
    public abstract partial class Base : Component
    {
        private string name = "";

        public string Name { get => name; set => name = value ?? ""; }

        [Browsable(false)]
        public Base Parent { get; set; }

        /// <summary>The report this object belongs to.</summary>
        [Browsable(false)]
        public Report Report
        {
            get
            {
                for (Base b = this; b != null; b = b.Parent)
                    if (b is Report r)
                        return r;
                return null;
            }
        }

        /// <summary>Adds a child read from a file or created in code; false when this object holds no such child.</summary>
        public virtual bool AddChild(Base child) => false;

        /// <summary>Takes a child out of this object.</summary>
        public virtual void RemoveChild(Base child) { }

        /// <summary>Takes this object out of its parent.</summary>
        public virtual void Delete() => Parent?.RemoveChild(this);

        /// <summary>Sets the properties a new object gets in the designer.</summary>
        public virtual void SetDefaults() { }

        /// <summary>Makes this object a copy of another, with copies of its children.</summary>
        public void AssignAll(Base source)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            FrxSerializer.Read(this, FrxSerializer.Write(source, doc), new List<Action>());
        }

        /// <summary>The first part of the names of objects of this type, such as "Text" for TextObject.</summary>
        protected virtual string BaseName
        {
            get
            {
                string n = GetType().Name;
                foreach (string suffix in new[] { "Object", "Band" })
                    if (n.EndsWith(suffix) && n.Length > suffix.Length)
                        return n.Substring(0, n.Length - suffix.Length);
                return n;
            }
        }

        /// <summary>Names this object with its base name and the first number no other object of the report has.</summary>
        public void CreateUniqueName()
        {
            Base root = Report ?? (Base)this;
            HashSet<string> names = new HashSet<string>(root.AllObjects.Where(o => o != this).Select(o => o.Name));
            int i = 1;
            while (names.Contains(BaseName + i))
                i++;
            Name = BaseName + i;
        }

        /// <summary>The children that are saved with this object, in order.</summary>
        public virtual IEnumerable<Base> GetChildObjects() => Enumerable.Empty<Base>();

        /// <summary>All objects below this one.</summary>
        [Browsable(false)]
        public IEnumerable<Base> AllObjects
        {
            get
            {
                foreach (Base c in GetChildObjects())
                {
                    yield return c;
                    foreach (Base d in c.AllObjects)
                        yield return d;
                }
            }
        }

        /// <summary>The objects directly below this one.</summary>
        [Browsable(false)]
        public ObjectCollection ChildObjects => new ObjectCollection(GetChildObjects());

        /// <summary>What the designer may do with the object.</summary>
        [Browsable(false)]
        public Flags Flags { get; protected set; }

        public bool HasFlag(Flags flag) => (Flags & flag) != 0;

        /// <summary>Copies another object's properties into this one.</summary>
        public virtual void Assign(Base source) => BaseAssign(source);

        /// <summary>Copies the properties every object has: name, restrictions and flags.</summary>
        protected void BaseAssign(Base source)
        {
            Name = source.Name;
            Restrictions = source.Restrictions;
            Flags = source.Flags;
        }

        /// <summary>The first part of the names of objects of this type.</summary>
        internal string GetBaseName() => BaseName;

        /// <summary>Finds an object below this one by name.</summary>
        public Base FindObject(string name) => AllObjects.FirstOrDefault(o => o.Name == name);

        public override string ToString() => Name;
    }

    /// <summary>An object with a position and a size (in screen pixels, 96 per inch).</summary>
    public abstract partial class ComponentBase : Base
    {
        public float Left { get; set; }
        public float Top { get; set; }
        public float Width { get; set; }
        public float Height { get; set; }
        public bool Visible { get; set; } = true;

        /// <summary>The group the object was put in with others in the designer; 0 for none.</summary>
        public int GroupIndex { get; set; }

        /// <summary>Whether the object is being designed.</summary>
        [Browsable(false)]
        public bool IsDesigning { get; private set; }

        public void SetDesigning(bool value) => IsDesigning = value;

        [Browsable(false)]
        public float Right => Left + Width;
        [Browsable(false)]
        public float Bottom => Top + Height;
        [Browsable(false)]
        public RectangleF Bounds { get => new RectangleF(Left, Top, Width, Height); set { Left = value.Left; Top = value.Top; Width = value.Width; Height = value.Height; } }
    }

    /// <summary>A visible report object.</summary>
    public abstract partial class ReportComponentBase : ComponentBase
    {
        protected ReportComponentBase() { Flags = Flags.CanCopy; }

        public Color FillColor { get; set; } = Color.Transparent;
    }

    /// <summary>A list of report objects owned by one parent.</summary>
    public class ObjectCollection<T> : List<T> where T : Base
    {
        private readonly Base owner;

        public ObjectCollection(Base owner) { this.owner = owner; }

        /// <summary>Adds an object that is not in the list yet: an object stands once in its parent.</summary>
        public new void Add(T item)
        {
            item.Parent = owner;
            if (!Contains(item))
                base.Add(item);
        }

        public T this[string name] => this.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));

        public T FindByName(string name) => this[name];
    }

    /// <summary>A flat list of report objects.</summary>
    public class CollectionBase : List<Base>
    {
        public CollectionBase() { }

        public CollectionBase(IEnumerable<Base> items) : base(items) { }
    }

    /// <summary>A flat list of report objects that does not own them.</summary>
    public class ObjectCollection : CollectionBase
    {
        public ObjectCollection() { }

        public ObjectCollection(IEnumerable<Base> items) : base(items) { }
    }

    /// <summary>An object that holds other report objects as its children.</summary>
    public interface IParent { }

    /// <summary>What the designer may do with an object.</summary>
    [Flags]
    public enum Flags { None = 0, CanCopy = 1 }
}

namespace FastReport.Utils
{
    /// <summary>Names new objects with their base name and the first number no object of a list has.</summary>
    public class FastNameCreator
    {
        private readonly HashSet<string> names;

        public FastNameCreator(ObjectCollection objects)
        {
            names = new HashSet<string>(objects.Select(o => o.Name));
        }

        public void CreateUniqueName(Base obj)
        {
            string baseName = obj.GetBaseName();
            int i = 1;
            while (names.Contains(baseName + i))
                i++;
            obj.Name = baseName + i;
            names.Add(obj.Name);
        }
    }
}
