/*
 * Runs one named method of the compiled report script for an expression, finding the method by
 * name on first use and caching it.
 */
using System.Reflection;
using FastReport.Utils;
using FastScript;
using FastScript.Runtime.Types;

namespace FastReport.Code.FastScript
{
    internal class FastScriptExpressionDescriptor : ExpressionDescriptor
    {
        #region Private Fields

        /// <summary>
        /// Cached after the first lookup that finds a method; while no method matches, it stays
        /// null and is looked up again on each call.
        /// </summary>
        private global::FastScript.Runtime.Types.MethodInfo methodInfo;

        #endregion

        #region Public Methods

        public override object Invoke(object[] parameters)
        {
            // Returns null instead of throwing when the script was never compiled or its last
            // compile failed.
            if(Assembly == null || Assembly.Instance == null)
                return null;
            if (methodInfo == null)
                methodInfo = ((ScriptTypeInfo)(Assembly as FastScriptAssemblyDescriptor).ReportScriptType).GetMethod(
                    MethodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (methodInfo == null)
                return null;
            // Public and non-public instance methods both qualify, and the parameters are passed
            // to the script instance as given.
            return methodInfo.Invoke(Assembly.Instance, parameters);
        }
        #endregion

        #region Constructors

        public FastScriptExpressionDescriptor(FastScriptAssemblyDescriptor assembly, string methodName) :
            base(assembly, methodName)
        {
        }
        #endregion Constructors
    }
}
