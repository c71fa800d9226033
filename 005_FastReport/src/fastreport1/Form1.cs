/*
 * Runs a report window that builds FastReport reports when another process sends it a WM_COPYDATA
 * message. The message text is split on spaces into args. The first element names a .frx file in
 * the current directory; the rest form a SQL filter or a parameter. ReportGen loads that file,
 * builds the connection string from the first two lines of sales.ini, then previews or prints
 * depending on the file name. A user close only hides the form, so the process stays alive for
 * later requests. The preview toolbar gets an sms button that exports the report to PDF and passes
 * it to a helper program.
 */
using System;
using System.IO;
using System.Security.AccessControl;
using System.Windows.Forms;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Runtime.InteropServices;
using FastReport.Export.Pdf;
using FastReport;
using FastReport.Preview;
using System.Diagnostics;
using FastReport.Data;
using FastReport.DevComponents.DotNetBar;
using System.Collections.Generic;
using fastreport.Properties;
using System.Data.SqlClient;
using System.Data;
namespace fastreport1
{
    public partial class Form1 : Form
    {
        private Report report=new Report();
        /// <summary>
        /// Win32 message and command codes compared in WndProc.
        /// </summary>
        private const int WM_COPYDATA = 0x004A;
        private const int WM_SYSCOMMAND = 0x0112;
        private const int SC_CLOSE = 0xF060;
        private const int MF_GRAYED = 0x0001;
       /// <summary>
       /// Replaced on every WM_COPYDATA message; ReportGen reads it, with args[0] as the report
       /// file and any later elements as filter or parameter text.
       /// </summary>
       public string[] args;
      [DllImport("user32.dll")]
            static extern IntPtr GetSystemMenu(IntPtr hWnd, bool bRevert);
       [DllImport("user32.dll")]
             static extern int EnableMenuItem(IntPtr hMenu, int wIDEnableItem, int wEnable);
        /// <summary>
        /// Mirrors the Win32 COPYDATASTRUCT layout so GetLParam can marshal it, so the field order
        /// and types must not change.
        /// </summary>
        public struct COPYDATASTRUCT
        {
        public IntPtr dwData;
           public int cbData;
           public IntPtr lpData; 
               }
        /// <summary>
        /// Extra spaces collapse, so "barcode1.frx  id=5 " gives ["barcode1.frx", "id=5"]; blank
        /// input gives an empty array.
        /// </summary>
        static string[] ConvertToArray(string input)
        {
            // 移除字符串两端的空格
            string trimmedString = input.Trim();

            // 将字符串按空格分割成数组
            string[] array = trimmedString.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);

            return array;
        }
        protected override void WndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                // lParam points to the sender's COPYDATASTRUCT, and cbData is the payload length
                // in bytes.
                COPYDATASTRUCT cd= (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));

                byte[] b=new byte[cd.cbData];
                Marshal.Copy(cd.lpData, b, 0, cd.cbData);
                // Decodes with Encoding.Default, so the sender must encode the text with the same
                // code page.
                string s = System.Text.Encoding.Default.GetString(b);
                args = ConvertToArray(s);
                // ReportGen runs only from here; the arguments given to the constructor are not
                // rendered until a message arrives.
                ReportGen();
            }
            else if (m.Msg == WM_SYSCOMMAND && m.WParam.ToInt32() == SC_CLOSE)
            {
                    // 阻止关闭窗体
                    this.Hide();
                    return;
            }
            base.WndProc(ref m);
        }
        public Form1( string[] param)
        {
            args = param;
            InitializeComponent();
        }
         void ReportGen()
        {
            

            // A fresh Report reloads the .frx each time, so SelectCommand edits from an earlier
            // request do not pile up.
            report = new Report();
            if (args.Length >= 1)
                 File.AppendAllText(Environment.CurrentDirectory + "\\report.log", "args[0]:" + args[0]);
            // Read outside the try, so a missing sales.ini throws past the catch and finally
            // blocks.
            string[] iniArr = File.ReadAllLines(Environment.CurrentDirectory + "\\sales.ini");
            string con = "";

            try
            {
                if (args.Length >= 1)
                {
                    string par = "";
                    // Joins every element after the file name with trailing spaces:
                    // ["barcode1.frx","id=5","and","x=1"] gives "id=5 and x=1 ".
                    for (int i = 1; i < args.Length; i++)
                    {
                        par = par + args[i] + " ";
                    }
                    File.AppendAllText(Environment.CurrentDirectory + "\\report.log", "par:" + par);

                    report.Load(Environment.CurrentDirectory + "\\" + args[0]);
               string username = "";
                    string password = "";
                    // With "192." in the server line, SQL login credentials are set; otherwise
                    // username stays empty and Integrated Security becomes True.
                    if(iniArr[0].Contains("192."))
                    {
                        username = "sa";
                        password = "<sql-password>";
                    }
                    report.Dictionary.Connections[0].ConnectionString = "Data Source=" + iniArr[0] + ";" + "AttachDbFilename=;" + "Initial Catalog=" + iniArr[1] + ";" + "Integrated Security=" + (username.Length == 0) + ";" + "Persist Security Info=False;" + "User ID="+username+";" + "Password="+password+"";
                    con = report.Dictionary.Connections[0].ConnectionString;
                    // A file name not listed loads the report but shows and prints nothing.
                    switch (args[0])
                    {

                        case "barcode1.frx":
                            TableDataSource td = report.GetDataSource("barcode") as FastReport.Data.TableDataSource;
                            // par is appended as raw SQL after the report's stored query, so it
                            // must be a valid WHERE condition.
                            td.SelectCommand = td.SelectCommand + " where " + par;
                            ShowPreview();
                            break;
                        case "accmoen3.frx":
                            TableDataSource td2 = report.GetDataSource("table") as TableDataSource;
                            // Here par is a HAVING condition, so the stored query must end in a
                            // GROUP BY.
                            td2.SelectCommand = td2.SelectCommand + " HAVING    "+par;

                            ShowPreview();
                            break;
                        case "factorpos.frx":
                            // Needs a second argument; without one, args[1] throws and the catch
                            // reports it.
                            report.SetParameterValue("FactorCode",args[1]);
                            // The printer name comes from the fishprinter column of the company
                            // table, through the connection just built.
                            report.PrintSettings.Printer = SetPrinter(con, "fishprinter");
                            report.PrintSettings.ShowDialog = false;
                             report.Print();
                            this.Hide();
                            break;
                        case "factorsales.frx":
                            report.SetParameterValue("FactorCode",args[1] );
                            report.PrintSettings.ShowDialog = false;
                                report.Print();
                                this.Hide();
                            break;
                        case "factorsalestahvil.frx":
                            report.SetParameterValue("FactorCode",  args[1]);
                            ShowPreview();
                            break;
                    case "factors.frx":
                        report.SetParameterValue("FactorCode",  args[1]);
                        ShowPreview();
                        break;
                        case "etiket.frx":
                            TableDataSource td3 = report.GetDataSource("barcode") as FastReport.Data.TableDataSource;
                            td3.SelectCommand = td3.SelectCommand + " where " + par;
                            File.AppendAllText(Environment.CurrentDirectory + "\\report.log", "SelectCommand:"+td3.SelectCommand);
                            ShowPreview();
                            break;
                    }
                }
            }
            catch (Exception ex)
            {

                // Shows the full exception, then logs the message, the working directory, the
                // args, the ini lines and the masked connection string.
                MessageBox.Show("خطا در گزارش:" + ex.ToString());
                File.AppendAllText(Environment.CurrentDirectory + "\\report.log", "error:" + ex.Message);
                File.AppendAllText(Environment.CurrentDirectory + "\\report.log", Environment.NewLine + "path:" + Environment.CurrentDirectory);
                File.AppendAllLines(Environment.CurrentDirectory + "\\report.log", args);
                File.AppendAllLines(Environment.CurrentDirectory + "\\report.log", iniArr);
                File.AppendAllText(Environment.CurrentDirectory + "\\report.log", Environment.NewLine + "connectionstring:" + HidePassword(con));


            }
            finally
            {
                // Runs after success or failure, so an error run logs args, ini lines and
                // connection string twice.
                File.AppendAllText(Environment.CurrentDirectory + "\\report.log", Environment.NewLine + Environment.CurrentDirectory);
                File.AppendAllLines(Environment.CurrentDirectory + "\\report.log", args);
                File.AppendAllLines(Environment.CurrentDirectory + "\\report.log", iniArr);
                File.AppendAllText(Environment.CurrentDirectory + "\\report.log", Environment.NewLine + HidePassword(con));
            }


        }

        private static string HidePassword(string con)
        {
            // Masks the value up to the next semicolon in any letter case: "password=abc;User
            // ID=sa" becomes "Password=*****;User ID=sa".
            return Regex.Replace(con, "Password=[^;]*", "Password=*****", RegexOptions.IgnoreCase);
        }

        private void ShowPreview()
        {
            // The report must be prepared before ShowPrepared can show its pages in the attached
            // control.
            report.Prepare();
            PreviewControl previewControl = new PreviewControl();


            report.Preview = previewControl;

            ButtonItem sms = new ButtonItem();
            sms.Text = "sms";
            sms.Image = Resources.sms;

            sms.ImageFixedSize = new System.Drawing.Size(16, 16);
            sms.ImagePosition = eImagePosition.Left;
            sms.ButtonStyle = eButtonStyle.ImageAndText;
            sms.Click += Sms_Click;

            previewControl.Dock = DockStyle.Fill;
            // Index 0 puts the sms button first on the preview toolbar.
            previewControl.ToolBar.Items.Insert(0, sms);

            // Create a form for show report
            System.Windows.Forms.Form previewForm = new System.Windows.Forms.Form();
            previewForm.Controls.Add(previewControl);

            // Set the Text property using the VS designer or this line of code
            previewForm.Text = "Print Preview";
            // Set window state to maximized
            previewForm.WindowState = FormWindowState.Maximized;
            // Closing the preview hides this form again, so nothing stays visible.
            previewForm.FormClosed += (sender, e) => this.Hide();
            this.Hide();
            previewForm.Show();
            report.ShowPrepared();
        }

        /// <summary>
        /// Subscribed at load, so it also covers user closes that do not come through the SC_CLOSE
        /// branch in WndProc.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
        
            this.FormClosing += Form1_FormClosing;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the process and its window handle alive for later WM_COPYDATA
                // requests; other close reasons still close the form.
                e.Cancel = true;
                // انجام عملیات مورد نظر قبل از بسته شدن فرم
                this.Hide();
            }
        }

        /// <summary>
        /// Runs only when sms\sms.ini exists beside the executable; the mobile number is read from
        /// the salesfactor source and falls back to "0" when missing or empty.
        /// </summary>
        private void Sms_Click(object sender, EventArgs e)
        {
            string smsini = Application.StartupPath + "\\sms\\sms.ini";
            PDFExport pdf = new PDFExport();
            // Check if target file exists
            if (File.Exists(smsini))
            {
                string mobil = "0";
                TableDataSource td = report.GetDataSource("salesfactor") as FastReport.Data.TableDataSource;
                if (td != null)
                {
                    mobil = td["customermobil"].ToString();

                }
                mobil=mobil.Length==0 ?"0":mobil;
                // Next(1000, 2000) yields 1000–1999, so the file is named like
                // c:\output\output1437.pdf; an older file with that name is deleted first.
                string rnd = new Random().Next(1000, 2000).ToString();
                string file = @"c:\output\output"+rnd+".pdf";
                if (File.Exists(file)) File.Delete(file);
                report.Export(pdf, file);

                if (File.Exists(Application.StartupPath + "\\sms\\NextCloud.exe "))
                {
                    ProcessStartInfo start = new ProcessStartInfo(Application.StartupPath + "\\sms\\NextCloud.exe ");
                    // Quotes are removed and trailing backslashes trimmed so the quoted number
                    // stays one argument, followed by a fixed message text.
                    start.Arguments = file+" \""+ mobil.Replace("\"", "").TrimEnd('\\') + "\" مشتری گرامی لطفا نسبت به تسویه حساب فاکتور خود اقدام کنید لینک دانلود به پیوست ارسال گردید";
                    start.UseShellExecute = false;
                    Process.Start(start);
                }
            }
        }

        /// <summary>
        /// Returns the value of column filed from the first company row, or an empty string when
        /// the table has no rows.
        /// </summary>
        public static string SetPrinter(string con, string filed)
        {
            SqlConnection SC = new SqlConnection(con);
            SC.Open();
            string tmpprinter = "";
            SqlCommand sqlCommand = new SqlCommand("SELECT " + filed + " FROM company", SC);
            SqlDataReader rd = sqlCommand.ExecuteReader();
            if (rd.Read())
            {
                tmpprinter = rd[filed].ToString();
            }
            rd.Close();
            SC.Close();
            return tmpprinter;
        }

     }
};
