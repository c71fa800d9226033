/*
 * Converts between a cube source and its alias string when a property is edited. A string is
 * resolved against the dictionary of the report that owns the edited component. A cube source
 * becomes a string by reading its Alias.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Linq.Expressions;

namespace DictionaryConverters
{
    class ReportReferenceConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // String is the only source type added here; any other type is left to the base
            // TypeConverter.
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

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
            {
                // A missing context or instance, an empty string or a component with no report all
                // give null, so the reference is cleared rather than resolved.
                if (context != null && context.Instance != null && !string.IsNullOrEmpty(value as string))
                {
                    FastReport.ComponentBase component = context.Instance as FastReport.ComponentBase;
                    FastReport.Report report = component.Report;
                    if (report != null)
                        return DictionaryReferences.ReferenceResolver.FindCubeSource(report.Dictionary, value as string);
                }
                return null;
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Null becomes the empty string, and ConvertFrom turns an empty string back into
                // null, so a cleared reference survives the round trip.
                if (value == null)
                    return "";
                else
                {
                    FastReport.Data.CubeSourceBase source = value as FastReport.Data.CubeSourceBase;
                    return source.Alias;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
