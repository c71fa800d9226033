// Stand-in for the missing report engine: a connection over an XML data file (a DataSet written as
// XML, optionally with its schema in an .xsd file), each table of the data set a table.
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;

namespace FastReport.Data
{
    public partial class XmlDataConnection : DataConnectionBase
    {
        private string Part(string key)
        {
            DbConnectionStringBuilder b = new DbConnectionStringBuilder { ConnectionString = ConnectionString };
            return b.TryGetValue(key, out object v) ? v.ToString() : "";
        }

        /// <summary>The data file, from the connection string's XmlFile part.</summary>
        public string XmlFile => Part("XmlFile");

        /// <summary>The schema file, from the connection string's XsdFile part; none reads the schema from the data.</summary>
        public string XsdFile => Part("XsdFile");

        protected override IEnumerable<DataTable> ReadTables()
        {
            DataSet data = new DataSet();
            if (XsdFile != "")
                data.ReadXmlSchema(XsdFile);
            data.ReadXml(XmlFile);
            return data.Tables.Cast<DataTable>().ToList();
        }
    }
}
