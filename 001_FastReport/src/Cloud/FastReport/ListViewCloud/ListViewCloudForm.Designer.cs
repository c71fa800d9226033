using System;
using System.Drawing;
using System.Windows.Forms;
using FastReport.Cloud.FastReport.Services;
using Environment = System.Environment;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    partial class ListViewCloudForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private global::System.Windows.Forms.ColumnHeader dateMod1;
        private global::System.Windows.Forms.ColumnHeader type1;
        private global::System.Windows.Forms.ColumnHeader fileSize1;
        /*-----------------------------
         * Elements of the form
         *-----------------------------
        */
        private ContextMenuStrip contextMenuStrip1;
        private Panel panel_Address;
        private TextBox textbox_AddresBar;
        private ComboBox cmbx_Workspace;
        private ColumnHeader fileName1;
        private TextBox textbox_Search;
        private PictureBox lbl_SearchImg;
        private TextBox txtbx_ReportName;
        private Panel panel1;
        private ToolTip toolTip1;
        private ToolTip toolTip2;
        private ListView listView1;
        private Button btn_Select;
        private Button btn_Cancel;
        private Button btn_Back;
        private Button btn_Open;
        private Button btn_CreateFolder;
        private Button btn_Copy;
        private ComboBox cmbx_OtheDirs;
        private Button buttonx1;
        private ComboBox cmbx_filetype;
        private Panel panel2;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        #region Module Implementations

        /// <summary>
        /// A important function that constructing the app layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.contextMenuStrip1 = new ContextMenuStrip(components);
            this.listView1 = new ListView();
            this.btn_Open = new Button();
            this.btn_Select = new Button();
            this.btn_Cancel = new Button();
            this.btn_Back = new Button();
            this.btn_CreateFolder = new Button();
            this.cmbx_OtheDirs = new ComboBox();
            this.btn_Copy = new Button();
            this.buttonx1 = new Button();
            this.textbox_AddresBar = new System.Windows.Forms.TextBox();
            this.panel_Address = new Panel();
            this.cmbx_Workspace = new ComboBox();
            this.textbox_Search = new System.Windows.Forms.TextBox();
            this.lbl_SearchImg = new PictureBox();
            this.txtbx_ReportName = new System.Windows.Forms.TextBox();
            this.panel1 = new Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
            this.cmbx_filetype = new ComboBox();
            this.panel2 = new Panel();
            this.fileName1 = new ColumnHeader();
            this.dateMod1 = new ColumnHeader();
            this.type1 = new ColumnHeader();
            this.fileSize1 = new ColumnHeader();

            this.panel_Address.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(61, 4);
            // 
            // btn_Open
            // 
            this.btn_Open.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Open.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Open.Location = new System.Drawing.Point(562, 365);
            this.btn_Open.Name = "btn_Open";
            this.btn_Open.Size = new System.Drawing.Size(77, 28);
            this.btn_Open.TabIndex = 16;
            this.btn_Open.Visible = false;
            // 
            // btn_Select
            // 
            this.btn_Select.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Select.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Select.Location = new System.Drawing.Point(562, 365);
            this.btn_Select.Name = "btn_Select";
            this.btn_Select.Size = new System.Drawing.Size(77, 28);
            this.btn_Select.TabIndex = 1;
            this.btn_Select.Text = "Select";
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Cancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Cancel.Location = new System.Drawing.Point(645, 365);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(77, 28);
            this.btn_Cancel.TabIndex = 2;
            this.btn_Cancel.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // btn_Back
            // 
            this.btn_Back.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Back.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Back.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.btn_Back.Location = new System.Drawing.Point(502, 8);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(27, 29);
            this.btn_Back.TabIndex = 3;
            this.btn_Back.Click += new System.EventHandler(this.btn_Back_Click);
            // 
            // btn_CreateFolder
            // 
            this.btn_CreateFolder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_CreateFolder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.btn_CreateFolder.Location = new System.Drawing.Point(556, 8);
            this.btn_CreateFolder.MinimumSize = new System.Drawing.Size(25, 26);
            this.btn_CreateFolder.Name = "btn_CreateFolder";
            this.btn_CreateFolder.Size = new System.Drawing.Size(27, 29);
            this.btn_CreateFolder.TabIndex = 4;
            this.btn_CreateFolder.Click += new System.EventHandler(this.btn_CreateFolder_Click);
            // 
            // cmbx_OtheDirs
            // 
            this.cmbx_OtheDirs.DrawMode = DrawMode.OwnerDrawFixed;
            this.cmbx_OtheDirs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbx_OtheDirs.DropDownWidth = 120;
            this.cmbx_OtheDirs.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cmbx_OtheDirs.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point);
            this.cmbx_OtheDirs.FormattingEnabled = true;
            this.cmbx_OtheDirs.ItemHeight = 20;
            this.cmbx_OtheDirs.Location = new System.Drawing.Point(11,8);
            this.cmbx_OtheDirs.Name = "cmbx_OtheDirs";
            this.cmbx_OtheDirs.Size = new System.Drawing.Size(18, 26);
            this.cmbx_OtheDirs.TabIndex = 9;
            this.cmbx_OtheDirs.DrawItem += new DrawItemEventHandler(cmbx_OtheDirs_DrawItem);
            this.cmbx_OtheDirs.SelectedIndexChanged += new System.EventHandler(this.cmbx_OtheDirs_SelectedIndexChanged);
            // 
            // btn_Copy
            // 
            this.btn_Copy.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btn_Copy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Copy.BackColor = System.Drawing.Color.White;
            this.btn_Copy.Location = new System.Drawing.Point(529, 8);
            this.btn_Copy.Name = "btn_Copy";
            this.btn_Copy.Size = new System.Drawing.Size(27, 29);
            this.btn_Copy.TabIndex = 6;
            this.btn_Copy.Click += new System.EventHandler(this.btn_Copy_Click);
            // 
            // buttonx1
            // 
            this.buttonx1.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonx1.Location = new System.Drawing.Point(0,0);
            this.buttonx1.Name = "buttonx1";
            this.buttonx1.TabIndex = 0;
            // 
            // textbox_AddresBar
            // 
            this.textbox_AddresBar.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.textbox_AddresBar.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textbox_AddresBar.Location = new System.Drawing.Point(9, 5);
            this.textbox_AddresBar.Name = "textbox_AddresBar";
            this.textbox_AddresBar.Size = new System.Drawing.Size(440, 16);
            this.textbox_AddresBar.TabIndex = 0;
            this.textbox_AddresBar.Visible = false;
            this.textbox_AddresBar.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textbox_AddresBar_KeyPress);
            this.textbox_AddresBar.MouseLeave += new System.EventHandler(this.textbox_AddresBar_MouseLeave);
            // 
            // panel_Address
            // 
            this.panel_Address.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel_Address.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel_Address.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel_Address.Controls.Add(this.textbox_AddresBar);
            this.panel_Address.Location = new System.Drawing.Point(33, 8);
            this.panel_Address.Name = "panel_Address";
            this.panel_Address.Size = new System.Drawing.Size(462, 26);
            this.panel_Address.TabIndex = 5;
            this.panel_Address.Click += new System.EventHandler(this.panel_Address_Click);
            // 
            // cmbx_Workspace
            // 
            this.cmbx_Workspace.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbx_Workspace.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbx_Workspace.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbx_Workspace.FormattingEnabled = true;
            this.cmbx_Workspace.ItemHeight = 19;
            this.cmbx_Workspace.Location = new System.Drawing.Point(356, 365);
            this.cmbx_Workspace.Name = "cmbx_Workspace";
            this.cmbx_Workspace.Size = new System.Drawing.Size(198, 25);
            this.cmbx_Workspace.TabIndex = 10;
            this.cmbx_Workspace.DrawItem += new DrawItemEventHandler(cmbx_Workspace_DrawItem);
            this.cmbx_Workspace.SelectedIndexChanged += new System.EventHandler(this.cmbx_Workspace_Click);
            // 
            // cmbx_filetype
            // 
            this.cmbx_filetype.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbx_filetype.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawVariable;
            this.cmbx_filetype.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbx_filetype.FormattingEnabled = true;
            this.cmbx_filetype.ItemHeight = 19;
            this.cmbx_filetype.Location = new System.Drawing.Point(563, 335);
            this.cmbx_filetype.Name = "cmbx_filetype";
            this.cmbx_filetype.Size = new System.Drawing.Size(158, 25);
            this.cmbx_filetype.TabIndex = 16;
            this.cmbx_filetype.DrawItem += new DrawItemEventHandler(cmbx_FileTypeDrawItem);
            // 
            // textbox_Search
            // 
            this.textbox_Search.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.textbox_Search.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.textbox_Search.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.textbox_Search.Location = new System.Drawing.Point(6, 4);
            this.textbox_Search.Name = "textbox_Search";
            this.textbox_Search.Size = new System.Drawing.Size(96, 16);
            this.textbox_Search.TabIndex = 12;
            this.textbox_Search.Click += new System.EventHandler(this.textbox_Search_Click);
            this.textbox_Search.TextChanged += new System.EventHandler(this.textbox_Search_TextChanged);
            this.textbox_Search.Leave += new System.EventHandler(this.textbox_Search_Leave);
            // 
            // lbl_SearchImg
            // 
            this.lbl_SearchImg.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lbl_SearchImg.AutoSize = true;
            this.lbl_SearchImg.BackColor = System.Drawing.Color.White;
            this.lbl_SearchImg.Location = new System.Drawing.Point(106, 4);
            this.lbl_SearchImg.Name = "lbl_SearchImg";
            this.lbl_SearchImg.Size = new System.Drawing.Size(16, 15);
            this.lbl_SearchImg.TabIndex = 13;
            this.lbl_SearchImg.Text = "   ";
            // 
            // txtbx_ReportName
            //
            this.txtbx_ReportName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtbx_ReportName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.txtbx_ReportName.HideSelection = false;
            this.txtbx_ReportName.Location = new System.Drawing.Point(5, 2);
            this.txtbx_ReportName.Name = "txtbx_ReportName";
            this.txtbx_ReportName.Size = new System.Drawing.Size(528, 16);
            this.txtbx_ReportName.TabIndex = 14;
            this.txtbx_ReportName.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtbx_ReportName_KeyPress);
            // 
            // panel1
            //
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.lbl_SearchImg);
            this.panel1.Controls.Add(this.textbox_Search);
            this.panel1.Location = new System.Drawing.Point(591, 8);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(130, 26);
            this.panel1.TabIndex = 15;
            // 
            // panel2
            //
            this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.panel2.BackColor = System.Drawing.SystemColors.Window;
            this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.txtbx_ReportName);
            this.panel2.Location = new System.Drawing.Point(11,335);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(543, 25);
            this.panel2.TabIndex = 17;
            // 
            // listView1
            // 
            this.listView1.Activation = ItemActivation.TwoClick;
            this.listView1.Alignment = ListViewAlignment.Left;
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.BackColor = Color.White;
            this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.fileName1,
            this.dateMod1,
            this.type1,
            this.fileSize1});
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(11, 41);
            this.listView1.Margin = new System.Windows.Forms.Padding(2);
            this.listView1.MinimumSize = new System.Drawing.Size(570, 225);
            this.listView1.MultiSelect = false;
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(710, 289);
            this.listView1.TabIndex = 0;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.ColumnClick += new ColumnClickEventHandler(listView1_ColumnClick);
            this.listView1.MultiSelect = false;
            this.listView1.ContextMenuStrip = this.contextMenuStrip1;

            // 
            // fileName1
            // 
            this.fileName1.Text = "Name";
            this.fileName1.Width = 250;
            // 
            // dateMod1
            //
            this.dateMod1.Text = "Date modified";
            this.dateMod1.Width = 200;
            // 
            // type1
            // 
            this.type1.Text = "Type";
            this.type1.Width = 125;
            // 
            // fileSize1
            // 
            this.fileSize1.Text = "Size";
            this.fileSize1.Width = 100;

            // ListViewCloudForm
            // ADDED CONTROLS
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(733, 397);

            // Controls
            this.Controls.Add(this.cmbx_Workspace);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.cmbx_filetype);
            this.Controls.Add(this.cmbx_OtheDirs);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btn_Copy);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.panel_Address);
            this.Controls.Add(this.btn_CreateFolder);
            this.Controls.Add(this.btn_Back);
            this.Controls.Add(this.btn_Cancel);
            this.Controls.Add(this.btn_Select);
            this.Controls.Add(this.btn_Open);
            this.Margin = new Padding(2, 2, 2, 2);
            this.MinimumSize = new Size(637,380);
            this.Name = "ListViewCloudForm";
            this.Text = " "; 
            this.SizeChanged += new System.EventHandler(this.Form1_SizeChanged);
            this.panel_Address.ResumeLayout(false);
            this.panel_Address.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.Load += (_, _) =>
            {
                // this function is important to be called here, because the bringToFront() function is used in it.
                // for some reason, the dpi issue can be corrected only after bringToFront(). It doesn't work if
                // called within OnLoad function.
                UpdateDpiDependencies();
            };
            this.ResumeLayout(false);
        }

        #endregion
    }
}
