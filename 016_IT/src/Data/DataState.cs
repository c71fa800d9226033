/*
 * Bit flags for a record's state; values combine with bitwise OR.
 */
using System;

namespace IT.Data
{
    [Flags]
    public enum DataState
    {
        Unchanged = 1,
        Added = 2,
        Modified = 4,
        Deleted = 8,
    }
}
