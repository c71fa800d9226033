/*
 * Converts report parameter values to and from text in the property grid. When parsing, the
 * Parameter's DataType picks which parse to use. When formatting, only DateTime, TimeSpan and
 * byte[] get custom text. A DateTime that falls on MinimumDate stands for a time of day alone, so
 * a time typed as text returns as the same time.
 */
using System;
using System.ComponentModel;
using FastReport.Utils;
using FastReport.Data;
using System.Globalization;
using FastReport.TypeEditors;

namespace FastReport.TypeConverters
{
    /// <summary>
    /// Attaches ValueEditor as the UITypeEditor for this type.
    /// </summary>
    [EditorAttribute(typeof(ValueEditor), typeof(System.Drawing.Design.UITypeEditor))]
    internal class ParameterValueConverter : TypeConverter
    {
        /// <summary>
        /// Marker day for values that are only a time: a DateTime on this day is treated as a time
        /// of day in both directions.
        /// </summary>
        private DateTime MinimumDate = new DateTime(1753, 1, 1);

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            if (sourceType == typeof(string))
                return true;
            return base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Falls back to the base converter unless the grid is editing a Parameter and the value is
        /// a string. Strings are parsed with the current culture, not the culture argument. Text
        /// that fails to parse, and any DataType without a branch, is returned unchanged as a
        /// string.
        /// </summary>
        public override object? ConvertFrom(ITypeDescriptorContext context, CultureInfo? culture, object value)
        {
            if (!(context.Instance is Parameter par))
                return base.ConvertFrom(context, culture, value);

            if (value is string valueStr)
            {
                if (par.DataType == typeof(DateTime))
                {
                    // A bare "HH:mm:ss" time is stored on the marker day: "14:05:30" becomes
                    // 14:05:30 on MinimumDate, which ConvertTo shows again as "14:05:30". Any
                    // other text goes through DateTime.TryParse.
                    if (DateTime.TryParseExact(valueStr, "HH:mm:ss", CultureInfo.CurrentCulture,
                                                DateTimeStyles.AssumeLocal, out var result))
                    {
                        return new DateTime(
                            MinimumDate.Year,
                            MinimumDate.Month,
                            MinimumDate.Day,
                            result.Hour,
                            result.Minute,
                            result.Second);
                    }
                    else if (DateTime.TryParse(valueStr, out result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(TimeSpan))
                {
                    // The time is read through a DateTime parse, so only hours 0 to 23 are
                    // accepted; "25:00:00" fails and the raw string is returned.
                    if (DateTime.TryParseExact(valueStr, "HH:mm:ss", CultureInfo.CurrentCulture,
                                                DateTimeStyles.AssumeLocal, out var result))
                    {
                        return new TimeSpan(result.Hour, result.Minute, result.Second);
                    }
                }
                else if (par.DataType == typeof(Byte[]))
                {
                    // This branch has no try-parse: text that is not valid Base64 makes
                    // FromBase64String throw a FormatException.
                    return Convert.FromBase64String(valueStr);
                }
                else if (par.DataType == typeof(bool))
                {
                    if (Boolean.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(int))
                {
                    if (Int32.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(float))
                {
                    if (Single.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(short))
                {
                    if (Int16.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(long))
                {
                    if (Int64.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(byte))
                {
                    if (Byte.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(char))
                {
                    if (Char.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(sbyte))
                {
                    if (SByte.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(ushort))
                {
                    if (UInt16.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(uint))
                {
                    if (UInt32.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(ulong))
                {
                    if (UInt64.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(decimal))
                {
                    if (Decimal.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                else if (par.DataType == typeof(double))
                {
                    if (Double.TryParse(valueStr, out var result))
                    {
                        return result;
                    }
                }
                // Reached when parsing fails or the type has no branch, so the parameter may end
                // up holding a string.
                return valueStr;
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Only DateTime, TimeSpan and byte[] get custom text; other values and other target types
        /// go to the base converter.
        /// </summary>
        public override object? ConvertTo(ITypeDescriptorContext context, CultureInfo? culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                if (value is DateTime resultDate)
                {
                    // The marker-day test comes first, so midnight on that day prints "00:00:00"
                    // rather than a short date; other midnight values print as a short date and
                    // anything else prints in full.
                    if (resultDate.Year == MinimumDate.Year && resultDate.Month == MinimumDate.Month && resultDate.Day == MinimumDate.Day)
                    {
                        return resultDate.ToString("HH:mm:ss");
                    }
                    if (resultDate.Hour == 0 && resultDate.Minute == 0 && resultDate.Second == 0)
                    {
                        return resultDate.ToShortDateString();
                    }
                    return resultDate.ToString();
                }
                else if (value is TimeSpan resultTime)
                {
                    // The hh specifier covers only the hours component, so the days of a TimeSpan
                    // of one day or more are not written.
                    return resultTime.ToString("hh\\:mm\\:ss");
                }
                else if (value is Byte[] resultBlob)
                {
                    return Convert.ToBase64String(resultBlob);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            return TypeDescriptor.GetProperties(value, attributes);
        }

        /// <summary>
        /// Returning false tells the property grid that the value has no sub-properties to expand.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return false;
        }
    }
}
