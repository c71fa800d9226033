/*
 * Generic event data with one, two or three values, all set by the constructor. The setters are
 * protected, so only the class and its subclasses can change a value after construction. The
 * three-value form derives from the two-value form and only adds Value3.
 */
using System;

namespace IT
{
    /// <summary>
    /// Event data carrying one to three values, set by the constructor.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("{Value}")]
    public class EventArgs<T> : System.EventArgs
    {
        public T Value { get; protected set; }

        public EventArgs(T value)
        {
            this.Value = value;
        }
    }

    [System.Diagnostics.DebuggerDisplay("{Value1}  {Value2}")]
    public class EventArgs<T1, T2> : System.EventArgs
    {
        public T1 Value1 { get; protected set; }
        public T2 Value2 { get; protected set; }

        public EventArgs(T1 value1, T2 value2)
        {
            this.Value1 = value1;
            this.Value2 = value2;
        }
    }

    [System.Diagnostics.DebuggerDisplay("{Value1}  {Value2}  {Value3}")]
    public class EventArgs<T1, T2, T3> : EventArgs<T1, T2>
    {
        public T3 Value3 { get; protected set; }

        /// <summary>
        /// The base constructor sets Value1 and Value2 before Value3 is set here.
        /// </summary>
        public EventArgs(T1 value1, T2 value2, T3 value3) : base(value1, value2)
        {
            this.Value3 = value3;
        }
    }
}
