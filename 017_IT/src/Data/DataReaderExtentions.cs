/*
 * Reads a column by name, maps DBNull to null, then converts with Convert, so a column stored as
 * another numeric type still reads.
 */
using System;
using System.Data.Common;

namespace IT.Data
{
    /// <summary>
    /// Reads a column by name; a NULL gives null or the default passed in.
    /// </summary>
    internal static class DataReaderExtentions
    {
        static object Get(DbDataReader dr, string name)
        {
            // GetOrdinal throws when no column has this name, so every reader here needs the
            // column to exist.
            var v = dr.GetValue(dr.GetOrdinal(name));
            return v == DBNull.Value ? null : v;
        }

        public static string GetString(this DbDataReader dr, string name)
        {
            var v = Get(dr, name);
            return v == null ? null : Convert.ToString(v);
        }

        public static byte? GetByte(this DbDataReader dr, string name)
        {
            var v = Get(dr, name);
            return v == null ? (byte?)null : Convert.ToByte(v);
        }

        public static int GetInt32(this DbDataReader dr, string name, int def)
        {
            var v = Get(dr, name);
            // Convert.ToInt32 throws OverflowException for values outside int, such as a bigint
            // 3000000000.
            return v == null ? def : Convert.ToInt32(v);
        }

        public static long? GetInt64(this DbDataReader dr, string name)
        {
            var v = Get(dr, name);
            return v == null ? (long?)null : Convert.ToInt64(v);
        }

        /// <summary>
        /// def replaces only NULL; any stored value is returned as read.
        /// </summary>
        public static long GetInt64(this DbDataReader dr, string name, long def)
        {
            return GetInt64(dr, name) ?? def;
        }
    }
}
