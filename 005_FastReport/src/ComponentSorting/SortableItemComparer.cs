/*
 * Orders sortable items by the name of their component, ascending or descending as given to the
 * constructor.
 */
using System;
using System.Collections;

using System.Collections.Generic;
using FastReport.Dialog;

namespace ComponentSorting
{
    /// <exclude/>
    internal class SortableItemComparer : IComparer<wBTkCANZtXEqu5mU9FB.SortableItem>
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public int Compare(wBTkCANZtXEqu5mU9FB.SortableItem x, wBTkCANZtXEqu5mU9FB.SortableItem y)
        {
            // A null first name sorts before a non-null second name (-1), and two null names
            // compare equal (0). When the first name is set, the result is left to its CompareTo.
            int result = 0;
            IComparable nameX = x.Component.Name;
            IComparable nameY = y.Component.Name;
            if (nameX != null)
            {
                result = nameX.CompareTo(nameY);
            }
            else if (nameY != null)
                result = -1;
            // Descending order just negates the result. For example, comparing "A" with "B" gives
            // a negative number ascending and a positive one descending.
            if (Order == FastReport.SortOrder.Descending)
                result = -result;
            return result;
        }

        public FastReport.SortOrder Order;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public SortableItemComparer(FastReport.SortOrder order)
        {
            Order = order;
        }
    }
}
