/*
 * Street-selection step of the address editor, working on the AddressManager held in the inherited
 * am field. The constructor that takes a manager defers Init to Load, and Init_Internal shows the
 * selected area and runs an initial search. Searching filters am.Street_List by case-insensitive
 * substring and fills the list. Picking an item stores it through am.Street_Select, which IsReady
 * checks. Add and Edit open frmStreet, save through am.DA.Set_Street and reload the manager's
 * streets, and the no-street box swaps the list for a single empty street.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows.Forms;
using IT.Address.Common.DTO;
using IT.Address.Common;
using IT.Data;
using IT.Address.Properties;


namespace IT.Address.UC {
    public class UC_Street : UC_Base {
        public RF_STREET AM_Street { get { return am.Street_Selected; } }
        public string UI_Find { get { return text_Find.Text; } }



        /// <summary>
        /// Ready exactly when the manager holds a selected street; the setter only forwards to the
        /// base.
        /// </summary>
        public override bool IsReady { get { return AM_Street != null; } protected set { base.IsReady = value; } }


        public UC_Street() {
            InitializeComponent();
        }
        internal UC_Street(AddressManager am)
            : this() {
            Load += (s, e) => Init(am);
        }

        internal void Init(AddressManager am, string findStart) {
            // Only the last word of findStart seeds the search box before Init runs.
            text_Find.Text = UC_Base.Get_LastWord(findStart);

            Init(am);
        }



        #region PROTECTED

        internal override void Init_Internal() {
            base.Init_Internal();
            // Editing existing streets is allowed only when the data access reports IsSysdba,
            // while adding stays available.
            btn_Edit.Enabled = am.DA.IsSysdba;
            text_Area_Selected.Text = am.Area_Selected == null ? null : am.Area_Selected.FULL_NAME;

            // A null EventArgs marks this as the initial search, so an empty search box falls back
            // to the selected street's name.
            btn_Find_Click(this, null);
        }

        internal override void InitEvent_Internal() {
            base.InitEvent_Internal();
            btn_Find.Click += btn_Find_Click;
            btn_Add.Click += btn_Add_Click;
            btn_Edit.Click += btn_Edit_Click;

            checkBox_NoStreet.CheckedChanged += checkBox_NoStreet_CheckedChanged;
            listBox_Streets.SelectedIndexChanged += listBox_Streets_SelectedIndexChanged;
            listBox_Streets.DoubleClick += (s, e) => OnReady();
            // Enter on the list confirms the same way a double click does. The key is marked
            // handled only when OnReady returns true.
            listBox_Streets.KeyUp += (s, e) => e.Handled = e.KeyCode == Keys.Return && OnReady();
            text_Find.KeyUp += (s, e) => {
                switch(e.KeyCode) {
                    case Keys.Return:
                        // Ctrl+Enter confirms first and the search still runs afterwards. Insert
                        // opens the add dialog with the typed text as the name.
                        if(e.Control)
                            OnReady();
                        btn_Find_Click(this, EventArgs.Empty);
                    break;
                    case Keys.Insert:
                        btn_Add_Click(this, null);
                        break;
                }
            };
        }
        #endregion


        #region EVENTS

        private void listBox_Streets_SelectedIndexChanged(object sender, EventArgs e) {
            Debug("listBox_Streets_SelectedIndexChanged()");

            try {
                am.Street_Select((RF_STREET)listBox_Streets.SelectedItem);

                text_Selected.Text = AM_Street == null ? null : AM_Street.ToString();
                // Changing Checked raises CheckedChanged, so a selected street of type 2 makes
                // that handler disable the search box and refill the list with the empty street.
                checkBox_NoStreet.Checked = AM_Street != null && AM_Street.ID_RF_STREET_TYPE == 2;

                OnCheckReady();
            } catch(Exception ex) {
                Error(ex, "listBox_Streets_SelectedIndexChanged()");
                // Unlike the other handlers, this one rethrows the error after logging it.
                throw;
            }
        }

        private void btn_Find_Click(object sender, EventArgs e) {
            Debug("btn_Find_Click()");

            try {
                // Search text wins when present. Otherwise an initial call (e null) uses the
                // selected street's name and a button click uses null. Example: with the box empty
                // and "Central" selected, a call from Init filters by "central", while a click
                // filters by "", which matches every street.
                string t = string.IsNullOrEmpty(UI_Find) ?
                        e == null ? AM_Street == null ? null : AM_Street.NAME : null
                    :   UI_Find;
                t = (t ?? "").ToLower();

                // Both sides are lowered, and the search box is already forced to lower case by
                // CharacterCasing.
                RF_STREET[] fd = am.Street_List.Where(i => i.NAME.ToLower().Contains(t)).OrderBy(i => i.NAME).ToArray();
                FillList(listBox_Streets, fd);
            } catch (Exception ex){ Error(ex, "btn_Find_Click()");}
        }

        private void btn_Add_Click(object sender, EventArgs e) {
            Debug("btn_Add_Click()");
            try {
                // am.Area_Selected must be set; a null area throws here and the catch only logs
                // it.
                RF_STREET a  = new RF_STREET {
                    ID_RF_AREAS = am.Area_Selected.ID,
                    NAME        = text_Find.Text,
                    State       = DataState.Added
                };

                // Saving and reloading happen only when the dialog returns true. Through ref, the
                // dialog may hand back a different object.
                if (frmStreet.Show(am.Area_Selected, ref a, this)) {
                    am.DA.Set_Street(ref a);
                    checkBox_NoStreet.Checked = false;
                    am.ReloadStreets();
                }
            } catch (Exception ex) { Error(ex, "btn_Add_Click()"); }
        }

        private void btn_Edit_Click(object sender, EventArgs e) {
            Debug("btn_Edit_Click()");

            try {
                RF_STREET a = AM_Street;


                if (frmStreet.Show(am.Area_Selected, ref a, this)) {
                    // a is the selected street itself unless frmStreet replaces it through ref. It
                    // is marked Modified before it is saved.
                    a.State = DataState.Modified;
                    am.DA.Set_Street(ref a);
                    checkBox_NoStreet.Checked = false;
                    am.ReloadStreets();
                }
            } catch (Exception ex) { Error(ex, "btn_Edit_Click()"); }
        }


        private void checkBox_NoStreet_CheckedChanged(object sender, EventArgs e) {
            Debug("checkBox_NoStreet_CheckedChanged()");

            try {
                text_Find.Enabled = !checkBox_NoStreet.Checked;
                // Unticking only re-enables the search box and leaves the list as it is until the
                // next search.
                if (checkBox_NoStreet.Checked) {
                    var s = am.Street_GetOrCreateEmpty();

                    FillList(listBox_Streets, new[] { s });

                }
            } catch(Exception ex) {
                Error(ex, "checkBox_NoStreet_CheckedChanged()");
            }
        }

        #endregion



        protected override void Reset_Internal() {
            base.Reset_Internal();
            // Items cannot be modified while DataSource is set, so the list is detached first.
            listBox_Streets.DataSource = null;
            listBox_Streets.Items.Clear();
            text_Selected.Text = null;
        }



        #region Component Designer generated code

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.splitContainer_Street = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.label4 = new System.Windows.Forms.Label();
            this.gb_Find = new System.Windows.Forms.GroupBox();
            this.text_Find = new System.Windows.Forms.TextBox();
            this.checkBox_NoStreet = new System.Windows.Forms.CheckBox();
            this.btn_Find = new System.Windows.Forms.Button();
            this.btn_Add = new System.Windows.Forms.Button();
            this.gb_Area_Select = new System.Windows.Forms.GroupBox();
            this.text_Area_Selected = new System.Windows.Forms.TextBox();
            this.gb_Edit = new System.Windows.Forms.GroupBox();
            this.text_Selected = new System.Windows.Forms.TextBox();
            this.btn_Edit = new System.Windows.Forms.Button();
            this.listBox_Streets = new System.Windows.Forms.ListBox();
            this.label3 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Street)).BeginInit();
            this.splitContainer_Street.Panel1.SuspendLayout();
            this.splitContainer_Street.Panel2.SuspendLayout();
            this.splitContainer_Street.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gb_Find.SuspendLayout();
            this.gb_Area_Select.SuspendLayout();
            this.gb_Edit.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer_Street
            // 
            this.splitContainer_Street.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer_Street.Location = new System.Drawing.Point(0, 0);
            this.splitContainer_Street.Name = "splitContainer_Street";
            this.splitContainer_Street.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer_Street.Panel2.Controls.Add(this.listBox_Streets);
            this.splitContainer_Street.Panel2.Controls.Add(this.label3);
            this.splitContainer_Street.Size = new System.Drawing.Size(500, 251);
            this.splitContainer_Street.SplitterDistance = 300;
            this.splitContainer_Street.TabIndex = 1;
            this.splitContainer_Street.TabStop = false;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.label4, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gb_Find, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gb_Area_Select, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gb_Edit, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(300, 178);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label4.Location = new System.Drawing.Point(3, 45);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(294, 18);
            this.label4.TabIndex = 1;
            this.label4.Text = "Поиск по улицам :";
            // 
            // gb_Find
            // 
            this.gb_Find.AutoSize = true;
            this.gb_Find.Controls.Add(this.text_Find);
            this.gb_Find.Controls.Add(this.checkBox_NoStreet);
            this.gb_Find.Controls.Add(this.btn_Find);
            this.gb_Find.Controls.Add(this.btn_Add);
            this.gb_Find.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Find.Location = new System.Drawing.Point(3, 66);
            this.gb_Find.Name = "gb_Find";
            this.gb_Find.Size = new System.Drawing.Size(294, 39);
            this.gb_Find.TabIndex = 0;
            this.gb_Find.TabStop = false;
            this.gb_Find.Text = "Поиск по названию :";
            // 
            // text_Find
            // 
            this.text_Find.CharacterCasing = System.Windows.Forms.CharacterCasing.Lower;
            this.text_Find.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Find.Location = new System.Drawing.Point(82, 16);
            this.text_Find.Name = "text_Find";
            this.text_Find.Size = new System.Drawing.Size(165, 20);
            this.text_Find.TabIndex = 0;
            // 
            // checkBox_NoStreet
            // 
            this.checkBox_NoStreet.AutoSize = true;
            this.checkBox_NoStreet.Dock = System.Windows.Forms.DockStyle.Left;
            this.checkBox_NoStreet.Location = new System.Drawing.Point(3, 16);
            this.checkBox_NoStreet.Name = "checkBox_NoStreet";
            this.checkBox_NoStreet.Size = new System.Drawing.Size(79, 20);
            this.checkBox_NoStreet.TabIndex = 3;
            this.checkBox_NoStreet.Text = "Без улицы";
            this.checkBox_NoStreet.UseVisualStyleBackColor = true;
            // 
            // btn_Find
            // 
            this.btn_Find.AutoSize = true;
            this.btn_Find.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Find.Image = Resources.Filter_16x16;
            this.btn_Find.Location = new System.Drawing.Point(247, 16);
            this.btn_Find.Name = "btn_Find";
            this.btn_Find.Size = new System.Drawing.Size(22, 20);
            this.btn_Find.TabIndex = 1;
            this.btn_Find.UseVisualStyleBackColor = true;
            // 
            // btn_Add
            // 
            this.btn_Add.AutoSize = true;
            this.btn_Add.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Add.Image = Resources.Add_16x16;
            this.btn_Add.Location = new System.Drawing.Point(269, 16);
            this.btn_Add.Name = "btn_Add";
            this.btn_Add.Size = new System.Drawing.Size(22, 20);
            this.btn_Add.TabIndex = 2;
            this.btn_Add.UseVisualStyleBackColor = true;
            // 
            // gb_Area_Select
            // 
            this.gb_Area_Select.AutoSize = true;
            this.gb_Area_Select.Controls.Add(this.text_Area_Selected);
            this.gb_Area_Select.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Area_Select.Location = new System.Drawing.Point(3, 3);
            this.gb_Area_Select.Name = "gb_Area_Select";
            this.gb_Area_Select.Size = new System.Drawing.Size(294, 39);
            this.gb_Area_Select.TabIndex = 9;
            this.gb_Area_Select.TabStop = false;
            this.gb_Area_Select.Text = "Выбранный населенный пункт :";
            // 
            // text_Area_Selected
            // 
            this.text_Area_Selected.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Area_Selected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.text_Area_Selected.Location = new System.Drawing.Point(3, 16);
            this.text_Area_Selected.Name = "text_Area_Selected";
            this.text_Area_Selected.ReadOnly = true;
            this.text_Area_Selected.Size = new System.Drawing.Size(288, 20);
            this.text_Area_Selected.TabIndex = 1;
            this.text_Area_Selected.TabStop = false;
            // 
            // gb_Edit
            // 
            this.gb_Edit.AutoSize = true;
            this.gb_Edit.Controls.Add(this.text_Selected);
            this.gb_Edit.Controls.Add(this.btn_Edit);
            this.gb_Edit.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Edit.Location = new System.Drawing.Point(3, 111);
            this.gb_Edit.Name = "gb_Edit";
            this.gb_Edit.Size = new System.Drawing.Size(294, 39);
            this.gb_Edit.TabIndex = 2;
            this.gb_Edit.TabStop = false;
            this.gb_Edit.Text = "Выбранная улица :";
            // 
            // text_Selected
            // 
            this.text_Selected.BackColor = System.Drawing.SystemColors.Control;
            this.text_Selected.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Selected.Enabled = false;
            this.text_Selected.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.text_Selected.Location = new System.Drawing.Point(3, 16);
            this.text_Selected.Name = "text_Selected";
            this.text_Selected.Size = new System.Drawing.Size(266, 20);
            this.text_Selected.TabIndex = 1;
            this.text_Selected.TabStop = false;
            // 
            // btn_Edit
            // 
            this.btn_Edit.AutoSize = true;
            this.btn_Edit.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Edit.Image = Resources.Edit_16x16;
            this.btn_Edit.Location = new System.Drawing.Point(269, 16);
            this.btn_Edit.Name = "btn_Edit";
            this.btn_Edit.Size = new System.Drawing.Size(22, 20);
            this.btn_Edit.TabIndex = 0;
            this.btn_Edit.UseVisualStyleBackColor = true;
            // 
            // listBox_Streets
            // 
            this.listBox_Streets.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox_Streets.FormattingEnabled = true;
            this.listBox_Streets.Location = new System.Drawing.Point(0, 18);
            this.listBox_Streets.Name = "listBox_Streets";
            this.listBox_Streets.Size = new System.Drawing.Size(196, 233);
            this.listBox_Streets.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(196, 18);
            this.label3.TabIndex = 1;
            this.label3.Text = "Результат поиска по улицам :";
            // 
            // UC_Street
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer_Street);
            this.Name = "UC_Street";
            this.Size = new System.Drawing.Size(500, 251);
            this.splitContainer_Street.Panel1.ResumeLayout(false);
            this.splitContainer_Street.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer_Street)).EndInit();
            this.splitContainer_Street.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gb_Find.ResumeLayout(false);
            this.gb_Find.PerformLayout();
            this.gb_Area_Select.ResumeLayout(false);
            this.gb_Area_Select.PerformLayout();
            this.gb_Edit.ResumeLayout(false);
            this.gb_Edit.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.SplitContainer splitContainer_Street;
        private System.Windows.Forms.GroupBox gb_Edit;
        private System.Windows.Forms.Button btn_Edit;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gb_Area_Select;
        private System.Windows.Forms.TextBox text_Area_Selected;
        private System.Windows.Forms.GroupBox gb_Find;
        private System.Windows.Forms.TextBox text_Find;
        private System.Windows.Forms.Button btn_Find;
        private System.Windows.Forms.TextBox text_Selected;
        private System.Windows.Forms.CheckBox checkBox_NoStreet;
        private System.Windows.Forms.Button btn_Add;
        private System.Windows.Forms.ListBox listBox_Streets;

        #endregion
    }
}
