// Stand-in for the missing report engine: reads and writes report files (.frx) and prepared pages
// (.fpx). An XML element is an object of the model, named by its class; its attributes are the
// object's properties; child elements are its child objects. A report's styles may stand in a
// Styles element; a text object's highlight conditions are Condition elements in a Highlight
// element; a parameter's value is read as its data type (a byte array as Base64), a picture as PNG
// in Base64.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml;
using FastReport.Data;

namespace FastReport
{
    internal static class FrxSerializer
    {
        private static Dictionary<string, Type> types;

        /// <summary>Whether a file is being read: an object then keeps the look it was saved with, not its style's.</summary>
        [ThreadStatic]
        internal static bool Reading;

        /// <summary>The model's classes by name; where two share a name, the one in a FastReport namespace wins.</summary>
        private static Dictionary<string, Type> Types
        {
            get
            {
                if (types == null)
                {
                    Dictionary<string, Type> t = new Dictionary<string, Type>();
                    foreach (Type type in GetLoadableTypes(typeof(Base).Assembly)
                        .Where(x => typeof(Base).IsAssignableFrom(x) && !x.IsAbstract && x.GetConstructor(Type.EmptyTypes) != null)
                        .OrderBy(x => (x.Namespace ?? "").StartsWith("FastReport") ? 0 : 1))
                        if (!t.ContainsKey(type.Name))
                            t[type.Name] = type;
                    types = t;
                }
                return types;
            }
        }

        /// <summary>The model's class of a name, or null.</summary>
        internal static Type FindType(string name) => Types.TryGetValue(name, out Type type) ? type : null;

        private static IEnumerable<Type> GetLoadableTypes(Assembly a)
        {
            try { return a.GetTypes(); }
            catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); }
        }

        public static void Load(Report report, Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            if (doc.DocumentElement.Name != nameof(Report))
                throw new FormatException("Not a report file: the root element is " + doc.DocumentElement.Name);
            List<Action> fixups = new List<Action>();
            Read(report, doc.DocumentElement, fixups);
            foreach (Action a in fixups)
                a();
        }

        /// <summary>Reads an element into an existing object: its attributes, then its children.</summary>
        public static void Read(Base obj, XmlElement element, List<Action> fixups)
        {
            bool reading = Reading;
            Reading = true;
            try
            {
                foreach (XmlAttribute a in element.Attributes)
                    SetProperty(obj, a.Name, a.Value, fixups);
                ReadChildren(obj, element, fixups);
            }
            finally
            {
                Reading = reading;
            }
        }

        private static void ReadChildren(Base obj, XmlElement element, List<Action> fixups)
        {
            foreach (XmlElement child in element.ChildNodes.OfType<XmlElement>())
            {
                if (obj is Report && child.Name == "Styles")
                {
                    ReadChildren(obj, child, fixups);
                    continue;
                }
                if (obj is TextObject text && child.Name == "Highlight")
                {
                    foreach (XmlElement condition in child.ChildNodes.OfType<XmlElement>())
                        text.Highlight.Add(new HighlightCondition { Expression = condition.GetAttribute("Expression"),
                            TextColor = (Color)FromString(condition.GetAttribute("TextColor"), typeof(Color)),
                            FillColor = (Color)FromString(condition.GetAttribute("FillColor"), typeof(Color)) });
                    continue;
                }
                if (obj is Report && child.Name == "ReportInfo")
                {
                    foreach (XmlAttribute a in child.Attributes)
                        if (typeof(ReportInfo).GetProperty(a.Name)?.PropertyType == typeof(string))
                            typeof(ReportInfo).GetProperty(a.Name).SetValue(((Report)obj).ReportInfo, a.Value);
                    continue;
                }
                if (!Types.TryGetValue(child.Name, out Type type))
                    throw new FormatException("Unknown object type in report file: " + child.Name);
                Base c = (Base)Activator.CreateInstance(type);
                if (!obj.AddChild(c))
                    throw new FormatException(child.Name + " cannot stand inside " + element.Name);
                Read(c, child, fixups);
            }
        }

        private static void SetProperty(Base obj, string name, string value, List<Action> fixups)
        {
            PropertyInfo p = obj.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
            if (p == null || !p.CanWrite)
                return;
            if (obj is DataBand band && p.Name == nameof(DataBand.DataSource))
            {
                // the data source may only come to be when the data are read
                band.DataSourceReference = value;
                return;
            }
            if (obj is Parameter parameter && p.Name == nameof(Parameter.Value))
            {
                // the value is read as the parameter's data type, which may come after it
                fixups.Add(() => parameter.Value = value == "" && parameter.DataType != typeof(string) ? null : FromString(value, parameter.DataType));
                return;
            }
            if (typeof(Base).IsAssignableFrom(p.PropertyType))
            {
                // a reference to another object by name: found once the whole file is read
                fixups.Add(() =>
                {
                    Report r = obj.Report;
                    Base target = r?.Dictionary.FindDataSource(value) ?? r?.FindObject(value);
                    if (target != null && p.PropertyType.IsInstanceOfType(target))
                        p.SetValue(obj, target);
                });
                return;
            }
            p.SetValue(obj, FromString(value, p.PropertyType));
        }

        /// <summary>Converts an attribute's text to a property's type.</summary>
        public static object FromString(string value, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
                return value;
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Color))
            {
                if (value.StartsWith("#") && value.Length == 9)
                    return Color.FromArgb(int.Parse(value.Substring(1), NumberStyles.HexNumber));
                return ColorTranslator.FromHtml(value);
            }
            if (type == typeof(Type))
                return Type.GetType(value, true);
            if (type == typeof(byte[]))
                return Convert.FromBase64String(value);
#if NETFRAMEWORK
            if (type == typeof(Image))
                return Image.FromStream(new MemoryStream(Convert.FromBase64String(value)));
#endif
            if (type == typeof(TimeSpan))
                return TimeSpan.Parse(value, CultureInfo.InvariantCulture);
            return Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, CultureInfo.InvariantCulture);
        }

        public static string ToString(object value)
        {
            switch (value)
            {
                case null: return "";
                case Color c: return c.IsNamedColor ? c.Name : "#" + c.ToArgb().ToString("X8");
                case Type t: return t.FullName;
                case Base b: return b.Name;
                case byte[] bytes: return Convert.ToBase64String(bytes);
#if NETFRAMEWORK
                case Image image:
                    using (MemoryStream stream = new MemoryStream())
                    {
                        image.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                        return Convert.ToBase64String(stream.ToArray());
                    }
#endif
                case IFormattable f: return f.ToString(null, CultureInfo.InvariantCulture);
                default: return value.ToString();
            }
        }

        private static bool IsSaved(PropertyInfo p)
        {
            Type t = p.PropertyType;
            return p.CanRead && p.CanWrite && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 &&
                p.Name != nameof(Base.Parent) &&
                (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(Color) ||
                 t == typeof(Type) || t == typeof(DateTime) || typeof(Base).IsAssignableFrom(t) ||
#if NETFRAMEWORK
                 (t == typeof(Image) && p.DeclaringType == typeof(PictureObject)) ||
#endif
                 (t == typeof(object) && p.DeclaringType.Name == "Parameter"));
        }

        public static void Save(Report report, Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            XmlElement root = Write(report, doc);
            XmlElement info = doc.CreateElement("ReportInfo");
            foreach (PropertyInfo p in typeof(ReportInfo).GetProperties().Where(x => x.PropertyType == typeof(string)))
                if ((string)p.GetValue(report.ReportInfo) != "")
                    info.SetAttribute(p.Name, (string)p.GetValue(report.ReportInfo));
            root.PrependChild(info);
            doc.AppendChild(root);
            doc.Save(stream);
        }

        /// <summary>Writes an object as an element: each property that differs from a new object's, then its children.</summary>
        public static XmlElement Write(Base obj, XmlDocument doc)
        {
            XmlElement e = doc.CreateElement(obj.GetType().Name);
            Base defaults = (Base)Activator.CreateInstance(obj.GetType());
            foreach (PropertyInfo p in obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(IsSaved))
            {
                // a picture read from its file stays in the file
                if (obj is PictureObject picture && p.Name == "Image" && picture.ImageLocation != "")
                    continue;
                object v = p.GetValue(obj);
                if (v != null && !Equals(v, p.GetValue(defaults)))
                    e.SetAttribute(p.Name, ToString(v));
            }
            if (obj is TextObject text && text.Highlight.Count > 0)
            {
                XmlElement highlight = (XmlElement)e.AppendChild(doc.CreateElement("Highlight"));
                foreach (HighlightCondition c in text.Highlight)
                {
                    XmlElement condition = (XmlElement)highlight.AppendChild(doc.CreateElement("Condition"));
                    condition.SetAttribute("Expression", c.Expression);
                    condition.SetAttribute("TextColor", ToString(c.TextColor));
                    condition.SetAttribute("FillColor", ToString(c.FillColor));
                }
            }
            foreach (Base child in obj.GetChildObjects())
                e.AppendChild(Write(child, doc));
            return e;
        }
    }
}
