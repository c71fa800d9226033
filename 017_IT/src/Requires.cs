/*
 * Argument guard: NotNull throws ArgumentNullException with the parameter name on null.
 */
using System;

namespace IT
{
    internal static class Requires
    {
        public static void NotNull(object value, string paramName)
        {
            if (value == null)
                throw new ArgumentNullException(paramName);
        }
    }
}
