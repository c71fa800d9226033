namespace ReportDesigner
{
    public partial class Form2 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        internal FastReport.Report Report1;

        [System.Diagnostics.DebuggerNonUserCode]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                    components.Dispose();
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // Form2
            // 
            this.ClientSize = new System.Drawing.Size(885, 569);
            this.Name = "Form2";
            this.ResumeLayout(false);
        }
    }
}
