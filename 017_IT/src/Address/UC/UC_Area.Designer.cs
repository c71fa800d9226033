namespace IT.Address.UC
{
    partial class UC_Area
    {
        /// <summary> 
        /// Требуется переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Код, автоматически созданный конструктором компонентов

        /// <summary> 
        /// Метод, необходимый для поддержки конструктора — не изменяйте 
        /// содержимое этого метода в редакторе кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.gb_Find = new System.Windows.Forms.GroupBox();
            this.text_Find = new System.Windows.Forms.TextBox();
            this.btn_Find = new System.Windows.Forms.Button();
            this.gb_Area_Obl = new System.Windows.Forms.GroupBox();
            this.combo_Area_Obl = new System.Windows.Forms.ComboBox();
            this.gb_Area_Rayon = new System.Windows.Forms.GroupBox();
            this.combo_Area_Rayon = new System.Windows.Forms.ComboBox();
            this.gb_Area_Select = new System.Windows.Forms.GroupBox();
            this.text_Atea_Selected = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.listBox_Areas = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_NoArea = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.gb_Find.SuspendLayout();
            this.gb_Area_Obl.SuspendLayout();
            this.gb_Area_Rayon.SuspendLayout();
            this.gb_Area_Select.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.tableLayoutPanel1);
            this.splitContainer1.Panel1.Controls.Add(this.label2);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.listBox_Areas);
            this.splitContainer1.Panel2.Controls.Add(this.label1);
            this.splitContainer1.Size = new System.Drawing.Size(500, 250);
            this.splitContainer1.SplitterDistance = 250;
            this.splitContainer1.TabIndex = 0;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.gb_Find, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gb_Area_Obl, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.gb_Area_Rayon, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.gb_Area_Select, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.btn_NoArea, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 18);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 5;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 232);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // gb_Find
            // 
            this.gb_Find.AutoSize = true;
            this.gb_Find.Controls.Add(this.text_Find);
            this.gb_Find.Controls.Add(this.btn_Find);
            this.gb_Find.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Find.Location = new System.Drawing.Point(3, 3);
            this.gb_Find.Name = "gb_Find";
            this.gb_Find.Padding = new System.Windows.Forms.Padding(6);
            this.gb_Find.Size = new System.Drawing.Size(244, 45);
            this.gb_Find.TabIndex = 0;
            this.gb_Find.TabStop = false;
            this.gb_Find.Text = "Поиск по названию :";
            // 
            // text_Find
            // 
            this.text_Find.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.text_Find.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Find.Location = new System.Drawing.Point(6, 19);
            this.text_Find.Name = "text_Find";
            this.text_Find.Size = new System.Drawing.Size(207, 20);
            this.text_Find.TabIndex = 0;
            // 
            // btn_Find
            // 
            this.btn_Find.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Find.Image = global::IT.Address.Properties.Resources.Filter_16x16;
            this.btn_Find.Location = new System.Drawing.Point(213, 19);
            this.btn_Find.Name = "btn_Find";
            this.btn_Find.Size = new System.Drawing.Size(25, 20);
            this.btn_Find.TabIndex = 1;
            this.btn_Find.UseVisualStyleBackColor = true;
            // 
            // gb_Area_Obl
            // 
            this.gb_Area_Obl.AutoSize = true;
            this.gb_Area_Obl.Controls.Add(this.combo_Area_Obl);
            this.gb_Area_Obl.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Area_Obl.Location = new System.Drawing.Point(3, 54);
            this.gb_Area_Obl.Name = "gb_Area_Obl";
            this.gb_Area_Obl.Padding = new System.Windows.Forms.Padding(6);
            this.gb_Area_Obl.Size = new System.Drawing.Size(244, 46);
            this.gb_Area_Obl.TabIndex = 1;
            this.gb_Area_Obl.TabStop = false;
            this.gb_Area_Obl.Text = "Фильтр по областям :";
            // 
            // combo_Area_Obl
            // 
            this.combo_Area_Obl.DisplayMember = "NAME";
            this.combo_Area_Obl.Dock = System.Windows.Forms.DockStyle.Top;
            this.combo_Area_Obl.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_Area_Obl.FormattingEnabled = true;
            this.combo_Area_Obl.Location = new System.Drawing.Point(6, 19);
            this.combo_Area_Obl.Name = "combo_Area_Obl";
            this.combo_Area_Obl.Size = new System.Drawing.Size(232, 21);
            this.combo_Area_Obl.TabIndex = 0;
            // 
            // gb_Area_Rayon
            // 
            this.gb_Area_Rayon.AutoSize = true;
            this.gb_Area_Rayon.Controls.Add(this.combo_Area_Rayon);
            this.gb_Area_Rayon.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Area_Rayon.Enabled = false;
            this.gb_Area_Rayon.Location = new System.Drawing.Point(3, 106);
            this.gb_Area_Rayon.Name = "gb_Area_Rayon";
            this.gb_Area_Rayon.Padding = new System.Windows.Forms.Padding(6);
            this.gb_Area_Rayon.Size = new System.Drawing.Size(244, 46);
            this.gb_Area_Rayon.TabIndex = 2;
            this.gb_Area_Rayon.TabStop = false;
            this.gb_Area_Rayon.Text = "Фильтр по районам :";
            // 
            // combo_Area_Rayon
            // 
            this.combo_Area_Rayon.DisplayMember = "NAME";
            this.combo_Area_Rayon.Dock = System.Windows.Forms.DockStyle.Top;
            this.combo_Area_Rayon.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.combo_Area_Rayon.FormattingEnabled = true;
            this.combo_Area_Rayon.Location = new System.Drawing.Point(6, 19);
            this.combo_Area_Rayon.Name = "combo_Area_Rayon";
            this.combo_Area_Rayon.Size = new System.Drawing.Size(232, 21);
            this.combo_Area_Rayon.TabIndex = 0;
            // 
            // gb_Area_Select
            // 
            this.gb_Area_Select.AutoSize = true;
            this.gb_Area_Select.Controls.Add(this.text_Atea_Selected);
            this.gb_Area_Select.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Area_Select.Location = new System.Drawing.Point(3, 158);
            this.gb_Area_Select.Name = "gb_Area_Select";
            this.gb_Area_Select.Size = new System.Drawing.Size(244, 39);
            this.gb_Area_Select.TabIndex = 3;
            this.gb_Area_Select.TabStop = false;
            this.gb_Area_Select.Text = "Выбранный населенный пункт :";
            // 
            // text_Atea_Selected
            // 
            this.text_Atea_Selected.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Atea_Selected.Enabled = false;
            this.text_Atea_Selected.Location = new System.Drawing.Point(3, 16);
            this.text_Atea_Selected.Name = "text_Atea_Selected";
            this.text_Atea_Selected.ReadOnly = true;
            this.text_Atea_Selected.Size = new System.Drawing.Size(238, 20);
            this.text_Atea_Selected.TabIndex = 0;
            this.text_Atea_Selected.TabStop = false;
            // 
            // label2
            // 
            this.label2.Dock = System.Windows.Forms.DockStyle.Top;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(250, 18);
            this.label2.TabIndex = 1;
            this.label2.Text = "Поиск населенных пунктов :";
            // 
            // listBox_Areas
            // 
            this.listBox_Areas.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBox_Areas.Location = new System.Drawing.Point(0, 18);
            this.listBox_Areas.Name = "listBox_Areas";
            this.listBox_Areas.Size = new System.Drawing.Size(246, 232);
            this.listBox_Areas.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.label1.Location = new System.Drawing.Point(0, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(246, 18);
            this.label1.TabIndex = 1;
            this.label1.Text = "Результат поиска населенных пунктов :";
            // 
            // btn_NoArea
            // 
            this.btn_NoArea.Dock = System.Windows.Forms.DockStyle.Top;
            this.btn_NoArea.Location = new System.Drawing.Point(3, 203);
            this.btn_NoArea.Name = "btn_NoArea";
            this.btn_NoArea.Size = new System.Drawing.Size(244, 23);
            this.btn_NoArea.TabIndex = 4;
            this.btn_NoArea.Text = "Без населенного пункта";
            this.btn_NoArea.UseVisualStyleBackColor = true;
            this.btn_NoArea.Click += new System.EventHandler(this.btn_NoArea_Click);
            // 
            // UC_Area
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "UC_Area";
            this.Size = new System.Drawing.Size(500, 250);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.gb_Find.ResumeLayout(false);
            this.gb_Find.PerformLayout();
            this.gb_Area_Obl.ResumeLayout(false);
            this.gb_Area_Rayon.ResumeLayout(false);
            this.gb_Area_Select.ResumeLayout(false);
            this.gb_Area_Select.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ListBox listBox_Areas;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox gb_Find;
        private System.Windows.Forms.TextBox text_Find;
        private System.Windows.Forms.Button btn_Find;
        private System.Windows.Forms.GroupBox gb_Area_Obl;
        private System.Windows.Forms.ComboBox combo_Area_Obl;
        private System.Windows.Forms.GroupBox gb_Area_Rayon;
        private System.Windows.Forms.ComboBox combo_Area_Rayon;
        private System.Windows.Forms.GroupBox gb_Area_Select;
        private System.Windows.Forms.TextBox text_Atea_Selected;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btn_NoArea;


    }
}
