// Stand-in for the missing report engine: the flat list of report objects that the preview and
// the label helpers walk, and an object's direct children as such a list.
using System.Collections.Generic;

namespace FastReport
{
    /// <summary>A flat list of report objects.</summary>
    public class ObjectCollection : List<Base>
    {
        public ObjectCollection() { }

        public ObjectCollection(IEnumerable<Base> items) : base(items) { }
    }

    public abstract partial class Base
    {
        /// <summary>The objects directly below this one, in the order they are saved.</summary>
        [System.ComponentModel.Browsable(false)]
        public ObjectCollection ChildObjects => new ObjectCollection(GetChildObjects());
    }
}
