using System;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using FastReport.Utils;
using FastReport.Forms;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    partial class EnterFolderNameForm
    {
        internal enum Mode
        {
            Create,
            Rename
        }

        private EnterFolderNameForm.Mode _mode;

        internal String folderName;

        private System.ComponentModel.IContainer components = null;
        private Button btnConfirm;
        private Button btnCancel;
        private TextBox tbxFileName;
        private Label lblInfo;

        #region Private Methods

        private void SetIcon()
        {
            this.Icon = Res.GetIcon(259, UIUtils.Dpi(this));
        }

        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            lblInfo.Size = UIUtils.LogicalToDevice(this, new Size(16, 15));
        }

        private void Localize()
        {
            if (_mode == Mode.Create)
            {
                lblInfo.Text = Res.Get("Forms,ListViewForm,EnterFolderName,OnLoadFolderName");
                this.Text = Res.Get("Forms,ListViewForm,EnterFolderName,CreateDirectory");
            }
            else
            {
                lblInfo.Text = Res.Get("Forms,ListViewForm,EnterFolderName,OnLoadRename");
                this.Text = Res.Get("Forms,ListViewForm,EnterFolderName,Rename");
            }
            btnConfirm.Text = new MyRes("Forms,ListViewForm,EnterFolderName").Get("Confirm");
            btnCancel.Text = new MyRes("Forms,ListViewForm,EnterFolderName").Get("Cancel");
        }

        internal void SetTextBox(String text)
        {
            tbxFileName.Text = text;
            tbxFileName.SelectAll();
        }

        #endregion

        #region Event Handlers

        private void btn_Confirm_Click(object sender, EventArgs e)
        {
            char[] invalidChars = { '/', '\\', '*', ':', '?', '"', '<', '>', '|' };
            if (tbxFileName.Text == "")
            {
                MessageBox.Show(Res.Get("Forms,ListViewForm,EnterFolderName,EmptyName"));
                return;
            }
            else if (!invalidChars.Any(c => tbxFileName.Text.Contains(c)))
            {
                folderName = tbxFileName.Text;
                Close();
            }
            else
            {
                MessageBox.Show(Res.Get("Forms,ListViewForm,EnterFolderName,ForbiddenName") + "\n / \\ * : ? \" < > |");
            }
        }

        private void btn_Cancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnConfirm = new Button();
            this.btnCancel = new Button();
            this.tbxFileName = new TextBox();
            this.lblInfo = new Label();
            this.SuspendLayout();
            // 
            // btnConfirm
            // 
            this.btnConfirm.Location = new Point(160, 85);
            this.btnConfirm.Margin = new Padding(4, 3, 4, 3);
            this.btnConfirm.Name = "btnConfirm";
            this.btnConfirm.Size = new Size(70, 27);
            this.btnConfirm.TabIndex = 3;
            this.btnConfirm.UseVisualStyleBackColor = true;
            this.btnConfirm.Click += new EventHandler(this.btn_Confirm_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(236, 85);
            this.btnCancel.Margin = new Padding(4, 3, 4, 3);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(70, 27);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btn_Cancel_Click);
            // 
            // tbxFileName
            // 
            this.tbxFileName.Location = new Point(20, 45);
            this.tbxFileName.Margin = new Padding(4, 3, 4, 3);
            this.tbxFileName.Name = "tbxFileName";
            this.tbxFileName.Size = new Size(285, 23);
            this.tbxFileName.TabIndex = 1;
            // 
            // lblInfo
            // 
            this.lblInfo.AutoSize = true;
            this.lblInfo.Location = new Point(20, 20);
            this.lblInfo.Margin = new Padding(4, 0, 4, 0);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new Size(0, 15);
            this.lblInfo.TabIndex = 0;
            // 
            // EnterFolderNameForm
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new Size(332, 157);
            this.Controls.Add(this.btnConfirm);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.tbxFileName);
            this.Controls.Add(this.lblInfo);
            this.Margin = new Padding(4, 3, 4, 3);
            this.MaximumSize = new Size(348, 166);
            this.MinimumSize = new Size(348, 166);
            this.Name = "EnterFolderNameForm";
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }

        #endregion
    }
}
