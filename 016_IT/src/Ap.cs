using System;
using System.Reflection;

namespace IT
{
    /// <summary>
    /// Describes the running application for the logger.
    /// </summary>
    internal static class Ap
    {
        /// <summary>
        /// The entry assembly's product attribute, else its name; "IT" when there is no managed
        /// entry assembly (a host such as a test runner).
        /// </summary>
        public static string ProductName
        {
            get
            {
                var asm = Assembly.GetEntryAssembly();
                if (asm == null)
                    return "IT";
                var attr = (AssemblyProductAttribute)Attribute.GetCustomAttribute(asm, typeof(AssemblyProductAttribute));
                return attr != null && !string.IsNullOrEmpty(attr.Product) ? attr.Product : asm.GetName().Name;
            }
        }
    }
}
