/*
 * Converts between Relation objects and their alias strings for property editing, resolving a
 * typed alias through the relations of the report that owns the component being edited.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using FastReport.Data;
namespace Converters
{internal class RelationConverter : TypeConverter
{public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
{
if (sourceType == typeof(string))
{
return true;
}

return base.CanConvertFrom(context, sourceType);
}

public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
{
if (destinationType == typeof(string))
{
return true;
}

return base.CanConvertTo(context, destinationType);
}

public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
{
if(value is string)
{
// The lookup needs the edited component to reach its report, so an empty string, a missing context
// or an instance that is not a ComponentBase gives null instead of a relation.
if(context != null && context.Instance != null && !String.IsNullOrEmpty(value as string))
{
FastReport.ComponentBase cb = context.Instance as FastReport.ComponentBase;
FastReport.Report r = cb != null ? cb.Report : null;
if(r != null)
{
return r.Dictionary.Relations.FindByAlias((string)value);
}
}

return null;
}

return base.ConvertFrom(context, culture, value);
}

public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
{
if (destinationType == typeof(string))
{
// A null relation becomes the empty string, which ConvertFrom maps back to null, so "no relation"
// survives a round trip.
return value == null ? "" : (value as Relation).Alias;
}

return base.ConvertTo(context, culture, value, destinationType);
}
}
}
