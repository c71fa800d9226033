/*
 * Checks ReportDesigner's Form1 against the SqlServerStandIn process, through a connection string
 * that points at its address. A table name, a SQL text and a procedure name each have to fill a
 * table called "Daten", and Get_Option looks up option text by number.
 */
using System.Data;
using System.Linq;
using ReportDesigner;
using Xunit;

namespace ReportPrograms.Tests
{
    /// <summary>011: the data a chosen report is designed with, read from the SQL Server stand-in.</summary>
    public class ReportDesignerTests
    {
        /// <summary>
        /// Returns the Name column of Daten in row order, so tests can check both content and sort
        /// order.
        /// </summary>
        private static string[] Names(DataSet ds) => ds.Tables["Daten"].Rows.Cast<DataRow>().Select(r => r["Name"].ToString()).ToArray();

        [Fact]
        public void A_table_a_sql_text_and_a_procedure_fill_Daten_and_the_options_come_by_number()
        {
            using (SqlServerStandIn server = new SqlServerStandIn())
            using (Form1 form = new Form1())
            {
                form.Connectionstring = $"Data Source={server.Server};Initial Catalog=LP;Integrated Security=True";

                Assert.Equal(new[] { "Anna Berg", "Jonas Keller", "Mira Hahn" }, Names(form.Get_Tabledata("Teilnehmer")));
                // With these flags the first argument is run as SQL text: the descending sort
                // order survives, and Punkte comes back typed as int.
                DataSet sql = form.Get_Tabledata("select Name, Punkte from Ergebnisse order by Punkte desc", false, true);
                Assert.Equal(new[] { "Jonas Keller", "Anna Berg", "Mira Hahn" }, Names(sql));
                Assert.Equal(typeof(int), sql.Tables["Daten"].Columns["Punkte"].DataType);
                // The procedure returns only two of the three names, in its own order.
                Assert.Equal(new[] { "Jonas Keller", "Anna Berg" }, Names(form.Get_Tabledata("Bestenliste", true)));

                Assert.Equal("Parcours am See", form.Get_Option(2));
                // An unknown option number yields an empty string, not an exception.
                Assert.Equal("", form.Get_Option(99));
            }
        }
    }
}
