using System;
using FastReport.Data;

namespace FastReport.Functions
{
    /// <summary>
    /// Provides a list of functions that can be used in report expressions.
    /// Use it in expressions like <b>[CurrentDatabase.%FunctionName%(arg1, ...)]</b>
    /// </summary>
    /// 
#pragma warning disable 612
    public static class CurrentDatabase
#pragma warning restore 612
    {
        /// <summary>
        /// Raised by GetValue for each call; the handler fills the out value. With no handler
        /// attached nothing is looked up.
        /// </summary>
        public static event StatementCalledEventHandler StatementCalled;

        /// <summary>
        /// Returns a value from database
        /// </summary>
        /// <param name="Stmnt">Statement as Expression</param>
        /// <param name="Frmt">String represenation must be one of 'GString','NString','Number','Currency','Date'</param>
        /// <returns>object represents the value from database</returns>
        public static object GetValue(string Stmnt, string Frmt)
        {
            // Stays null when no handler is attached, so expressions get null rather than an
            // error.
            object v = null;
            if (StatementCalled != null)
            {
                // The statement and format strings are passed through unchanged; the handler
                // decides how to evaluate them.
                StatementCalled(Stmnt, Frmt, out v);
            }
            return v;
            
        }
    }
}
