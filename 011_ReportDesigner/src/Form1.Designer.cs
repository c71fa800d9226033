namespace ReportDesigner
{
    public partial class Form1 : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.ToolStrip ToolStrip1;
        internal System.Windows.Forms.ToolStripButton ToolStripButton1;
        internal System.Windows.Forms.ToolStripComboBox ToolStripComboBox1;
        internal FastReport.Design.StandardDesigner.DesignerControl DesignerControl1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
            this.ToolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.ToolStripComboBox1 = new System.Windows.Forms.ToolStripComboBox();
            this.DesignerControl1 = new FastReport.Design.StandardDesigner.DesignerControl();
            this.ToolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DesignerControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // ToolStrip1
            // 
            this.ToolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
                this.ToolStripButton1,
                this.ToolStripComboBox1});
            this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
            this.ToolStrip1.Name = "ToolStrip1";
            this.ToolStrip1.Size = new System.Drawing.Size(905, 25);
            this.ToolStrip1.TabIndex = 0;
            this.ToolStrip1.Text = "ToolStrip1";
            // 
            // ToolStripButton1
            // 
            this.ToolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.ToolStripButton1.Image = ((System.Drawing.Image)(resources.GetObject("ToolStripButton1.Image")));
            this.ToolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.ToolStripButton1.Name = "ToolStripButton1";
            this.ToolStripButton1.Size = new System.Drawing.Size(23, 22);
            this.ToolStripButton1.Text = "ToolStripButton1";
            // 
            // ToolStripComboBox1
            // 
            this.ToolStripComboBox1.Name = "ToolStripComboBox1";
            this.ToolStripComboBox1.Size = new System.Drawing.Size(121, 25);
            this.ToolStripComboBox1.SelectedIndexChanged += new System.EventHandler(this.ToolStripComboBox1_Click);
            this.ToolStripComboBox1.Click += new System.EventHandler(this.ToolStripComboBox1_Click_1);
            // 
            // DesignerControl1
            // 
            this.DesignerControl1.AskSave = true;
            this.DesignerControl1.LayoutState = resources.GetString("DesignerControl1.LayoutState");
            this.DesignerControl1.Location = new System.Drawing.Point(213, 214);
            this.DesignerControl1.Name = "DesignerControl1";
            this.DesignerControl1.Size = new System.Drawing.Size(150, 150);
            this.DesignerControl1.TabIndex = 1;
            this.DesignerControl1.UIStyle = FastReport.Utils.UIStyle.Office2007Silver;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(905, 582);
            this.Controls.Add(this.DesignerControl1);
            this.Controls.Add(this.ToolStrip1);
            this.Name = "Form1";
            this.Text = "Reportdesigner";
            this.ToolStrip1.ResumeLayout(false);
            this.ToolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DesignerControl1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
