/*
 * Builds a form whose three buttons each load a FastReport template file, prepare it and show its
 * preview, all through one shared report object.
 */
using Анкета;
using System;
using System.Windows.Forms;

namespace Анкета
{
    public partial class Анкеты : DevExpress.XtraEditors.XtraForm
    {
        /// <summary>
        /// A single report instance is reused for every button click.
        /// </summary>
        FastReport.Report _report = new FastReport.Report();
        public Анкеты()
        {
            InitializeComponent();
            анкета1.Click += (object sender, EventArgs e) => Report("Анкета1.frx");
            анкета2.Click += (object sender, EventArgs e) => Report("Анкета2.frx");
            анкета3.Click += (object sender, EventArgs e) => Report("Анкета3.frx");
        }
        //открытие и печать анкеты
        public void Report(string report_filename)
        {
            _report.Load(report_filename);
            // Prepare builds the report pages that ShowPrepared then displays, so it must come
            // first.
            _report.Prepare();
            _report.ShowPrepared();
        }
    }
}
