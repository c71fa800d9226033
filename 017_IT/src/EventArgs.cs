/*
 * Generic event payloads carrying two or three typed values; the three-value form extends the
 * two-value form, so a handler expecting two values also accepts it.
 */
using System;

namespace IT
{
    [System.Diagnostics.DebuggerDisplay("{Value1}  {Value2}")]
    internal class EventArgs<T1, T2> : System.EventArgs
    {
        /// <summary>
        /// Protected setters leave the values fixed after construction, except for changes made by
        /// derived classes.
        /// </summary>
        public T1 Value1 { get; protected set; }
        public T2 Value2 { get; protected set; }

        public EventArgs(T1 value1, T2 value2)
        {
            this.Value1 = value1;
            this.Value2 = value2;
        } 
    }

    [System.Diagnostics.DebuggerDisplay("{Value1}  {Value2}  {Value3}")]
    internal class EventArgs<T1, T2, T3> : EventArgs<T1, T2>
    {
        public T3 Value3 { get; protected set; }

        public EventArgs(T1 value1, T2 value2, T3 value3):base(value1,value2)
        {
            this.Value3 = value3;
        }
    }
}
