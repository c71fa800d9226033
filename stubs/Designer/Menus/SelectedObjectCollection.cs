// Stand-in for the missing report designer: the designer's selection, as the context menus take it.
using System.Collections.Generic;

namespace FastReport
{
    /// <summary>The objects selected in the designer, the first being the one the user acts on.</summary>
    public class SelectedObjectCollection : CollectionBase
    {
    }
}
