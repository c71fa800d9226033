/*
 * Lists report entries read from an XML file in the program folder, and when one is picked in the
 * toolbar combo box it fetches that entry's data from SQL Server and opens the report in the
 * FastReport designer. Form1_Load fills the combo box from column 0 of the XML's first table, and
 * the selection handler passes columns 1 to 3 of the matching row to Design_Report. Design_Report
 * gets a DataSet through Get_Tabledata, registers it with the report, fills two report parameters
 * through Get_Option, and opens the designer. Both query methods read the connection string stored
 * in Form1_Load, so they depend on it having run.
 */
using System;
using System.Linq;
using System.Data.SqlClient;
using System.Data;
using Microsoft.VisualBasic;
using FastReport.Data;
using System.Configuration;
using System.Windows.Forms;

namespace ReportDesigner
{
    public partial class Form1
    {
        /// <summary>
        /// Set in Form1_Load from the configured connection string; Get_Tabledata and Get_Option
        /// call ToString on it.
        /// </summary>
        public object Connectionstring;
        DataSet dsreport;

        public Form1()
        {
            Load += Form1_Load;
            dsreport = new DataSet();
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            Connectionstring = ConfigurationManager.ConnectionStrings["LPConnectionString"].ConnectionString;
            ToolStripComboBox1.Items.Clear();
            // Each row's columns are read by position: 0 is the display name, 1 the query, 2 the
            // query type, 3 the report file name.
            dsreport.ReadXml(Application.StartupPath + @"\Auswertungen.xml");
            foreach (DataRow dr in dsreport.Tables[0].Rows)
                ToolStripComboBox1.Items.Add(dr[0]);
        }

        private void ToolStripComboBox1_Click(object sender, EventArgs e)
        {
            foreach (DataRow dr in dsreport.Tables[0].Rows)
            {
                // Every row whose name matches the selection opens a designer, so duplicate names
                // open several in turn.
                if (Microsoft.VisualBasic.CompilerServices.Operators.ConditionalCompareObjectEqual(dr[0], ToolStripComboBox1.SelectedItem, false))
                    Design_Report(dr[1].ToString(), dr[2].ToString(), dr[3].ToString());
            }
        }

        public void Design_Report(string sql ,string sqltype ,string filename)
        {
            DataSet ds = new DataSet();
            if (filename != "")
                filename = ConfigurationManager.AppSettings["Reportpfad"] + @"\" + filename;

            // "SP" runs sql as a stored procedure and "SQL" runs it as written. Any other type
            // treats sql as a table name, so "Kunden" becomes "Select * from Kunden".
            if (sqltype == "SP")
                ds = Get_Tabledata(sql, true);
            else if (sqltype == "SQL")
                ds = Get_Tabledata(sql, false, true);
            else
                ds = Get_Tabledata(sql);

            FastReport.Report rep = new FastReport.Report();
            try
            {
                if (filename != "")
                    rep.Load(filename);
                
                rep.RegisterData(ds);
                ((DataComponentBase)rep.GetDataSource("Daten")).Enabled = true;
                rep.SetParameterValue("Parcours", Get_Option(2));
                rep.SetParameterValue("Spruch", Get_Option(3));
                rep.Design();
                rep.Dispose();
            }
            catch (Exception ex)
            {
                Interaction.MsgBox(ex.Message);
            }
        }

        public DataSet Get_Tabledata(string Tablename,bool StoredProc = false,bool is_SQL_String = false)
        {
            
                SqlConnection Con = new SqlConnection();
                DataSet ds = new DataSet();
                ds.Tables.Clear();
                Con.ConnectionString = Connectionstring.ToString();
                Con.Open();
                SqlDataAdapter dsAdapter = new SqlDataAdapter("", Con);
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = Con;
                if (StoredProc)
                {
                    myCommand.CommandType = CommandType.StoredProcedure;
                    myCommand.CommandText = Tablename;
                }
                else
                {
                    myCommand.CommandType = CommandType.Text;
                    myCommand.CommandText = "Select * from " + Tablename;
                }
                // Replaces the text built above, so the sql is run exactly as given.
                if (is_SQL_String)
                    myCommand.CommandText = Tablename;

                dsAdapter.SelectCommand = myCommand;
                try
                {
                    // The finally block releases the connection whether or not Fill throws.
                    dsAdapter.Fill(ds, "Daten");
                }
                finally
                {
                    Con.Dispose();
                }
                return ds;

        }

        public string Get_Option(int onr)
        {
            string functionReturnValue = null;
            try
            {
                SqlConnection Con = new SqlConnection();
                DataSet ds = new DataSet();
                ds.Tables.Clear();
                Con.ConnectionString = Connectionstring.ToString();
                Con.Open();
                SqlDataAdapter dsAdapter = new SqlDataAdapter("", Con);
                SqlCommand myCommand = new SqlCommand();
                myCommand.Connection = Con;
                myCommand.CommandType = CommandType.Text;
                myCommand.CommandText = "Select * from optionen where optionnr=@optionnr";
                myCommand.Parameters.AddWithValue("@optionnr", onr);
                dsAdapter.SelectCommand = myCommand;
                try
                {
                    dsAdapter.Fill(ds, "Daten");
                }
                finally
                {
                    Con.Dispose();
                }
                // Returns the "Inhalt" column of the first matching row in optionen. Any failure,
                // including no matching row, yields an empty string.
                functionReturnValue = ds.Tables[0].Rows[0]["Inhalt"]?.ToString();
            }
            catch (Exception)
            {
                functionReturnValue = "";
            }
            return functionReturnValue;
        }

        private void ToolStripComboBox1_Click_1(object sender, EventArgs e)
        {

        }
    }
}
