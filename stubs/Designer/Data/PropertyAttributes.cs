// Joins the project's property-grid editors and converters to the engine objects' properties
// (a stand-in part of the designer): attributes on properties of the engine classes that the
// designer adds when it starts, through a type description provider.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DesignTimeEditors;
using FastReport.Data;
using FastReport.TypeConverters;
using FastReport.TypeEditors;
using StyleEditors;

namespace FastReport.Design
{
    internal static class PropertyAttributes
    {
        private static bool registered;

        /// <summary>Gives the engine's properties their editors and converters, once.</summary>
        public static void Register()
        {
            if (registered)
                return;
            registered = true;
            // the editor edits the whole data source (alias, columns, query) and gives back the value it got
            Add(typeof(TableDataSource), nameof(TableDataSource.TableName), new EditorAttribute(typeof(TableDataSourceEditor), typeof(UITypeEditor)));
            Add(typeof(ReportComponentBase), nameof(ReportComponentBase.Style), new EditorAttribute(typeof(StyleDropDownEditor), typeof(UITypeEditor)));
            Add(typeof(Parameter), nameof(Parameter.Value), new TypeConverterAttribute(typeof(ParameterValueConverter)),
                new EditorAttribute(typeof(ValueEditor), typeof(UITypeEditor)));
        }

        private static void Add(Type type, string property, params Attribute[] attributes) =>
            TypeDescriptor.AddProvider(new Provider(TypeDescriptor.GetProvider(type), property, attributes), type);

        private class Provider : TypeDescriptionProvider
        {
            private readonly string property;
            private readonly Attribute[] attributes;

            public Provider(TypeDescriptionProvider parent, string property, Attribute[] attributes) : base(parent)
            {
                this.property = property;
                this.attributes = attributes;
            }

            public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance) =>
                new Descriptor(base.GetTypeDescriptor(objectType, instance), this);

            private class Descriptor : CustomTypeDescriptor
            {
                private readonly Provider provider;

                public Descriptor(ICustomTypeDescriptor parent, Provider provider) : base(parent) { this.provider = provider; }

                public override PropertyDescriptorCollection GetProperties() => Extend(base.GetProperties());

                public override PropertyDescriptorCollection GetProperties(Attribute[] filter) => Extend(base.GetProperties(filter));

                private PropertyDescriptorCollection Extend(PropertyDescriptorCollection properties) =>
                    new PropertyDescriptorCollection(properties.Cast<PropertyDescriptor>().Select(p => p.Name == provider.property
                        ? TypeDescriptor.CreateProperty(p.ComponentType, p, provider.attributes) : p).ToArray());
            }
        }
    }
}
