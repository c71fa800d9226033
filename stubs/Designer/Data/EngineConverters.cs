// Joins the project's converters of dictionary references to the engine objects (a stand-in part
// of the designer): a data band's relation to its parent data source, shown in the property grid
// by its alias, and cube sources, shown by theirs.
using System.ComponentModel;
using FastReport.Data;

namespace FastReport
{
    public partial class DataBand
    {
        /// <summary>The relation that links the band's data source to its parent band's.</summary>
        [TypeConverter(typeof(Converters.RelationConverter))]
        public Relation Relation { get; set; }
    }
}

namespace FastReport.Data
{
    [TypeConverter(typeof(DictionaryConverters.ReportReferenceConverter))]
    public abstract partial class CubeSourceBase { }
}
