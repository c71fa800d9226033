// Stand-in for the missing designer's registry of object types: what the designer shows for an
// object (its image; a blank placeholder here), and the object types by name.
using System.Drawing;

namespace FastReport.Utils
{
    public class ObjectInfo
    {
        public ObjectInfo(System.Type type) { Object = type; }

        public System.Type Object { get; }
        public Image Image => Res.GetImage(Object.Name.GetHashCode() & 0xff);
    }

    public static class RegisteredObjects
    {
        /// <summary>The registry's entry of an object's type.</summary>
        public static ObjectInfo GetObjectInfo(Base obj) => new ObjectInfo(obj.GetType());

        public static ObjectInfo FindObject(Base obj) => GetObjectInfo(obj);

        /// <summary>The object type of a name, or null.</summary>
        public static System.Type FindType(string name) => FrxSerializer.FindType(name);
    }

    public static partial class UIUtils
    {
        public static Image GetImage(Design.Designer designer, int index) => Res.GetImage(index);
    }
}
