using System;
using System.ComponentModel;
using System.Reflection;

namespace IT
{
    internal static class ObjectExtentions
    {
        /// <summary>
        /// Copies every public read-write property of T from src to dst.
        /// </summary>
        public static void ClonePropertyTo<T>(this T src, T dst)
        {
            foreach (var p in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
                if (p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0)
                    p.SetValue(dst, p.GetValue(src, null), null);
        }

        /// <summary>
        /// The Description attribute of an enum value, or its name when it has none.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            var f = value.GetType().GetField(value.ToString());
            var a = f == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(f, typeof(DescriptionAttribute));
            return a != null ? a.Description : value.ToString();
        }
    }
}
