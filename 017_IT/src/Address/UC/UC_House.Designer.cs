namespace IT.Address.UC
{
    partial class UC_House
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
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.text_FullHouse = new System.Windows.Forms.TextBox();
            this.gb_Area_Select = new System.Windows.Forms.GroupBox();
            this.text_Atea = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.text_Index = new System.Windows.Forms.TextBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.text_Street = new System.Windows.Forms.TextBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.text_Result = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.gb_Area_Select.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.groupBox3, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.gb_Area_Select, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBox1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.groupBox2, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBox4, 0, 4);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 6;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(634, 257);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // groupBox3
            // 
            this.groupBox3.AutoSize = true;
            this.groupBox3.Controls.Add(this.text_FullHouse);
            this.groupBox3.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox3.Location = new System.Drawing.Point(3, 138);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(628, 39);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Адрес :";
            // 
            // text_FullHouse
            // 
            this.text_FullHouse.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_FullHouse.Location = new System.Drawing.Point(3, 16);
            this.text_FullHouse.Name = "text_FullHouse";
            this.text_FullHouse.Size = new System.Drawing.Size(622, 20);
            this.text_FullHouse.TabIndex = 0;
            // 
            // gb_Area_Select
            // 
            this.gb_Area_Select.AutoSize = true;
            this.gb_Area_Select.Controls.Add(this.text_Atea);
            this.gb_Area_Select.Dock = System.Windows.Forms.DockStyle.Top;
            this.gb_Area_Select.Location = new System.Drawing.Point(3, 48);
            this.gb_Area_Select.Name = "gb_Area_Select";
            this.gb_Area_Select.Size = new System.Drawing.Size(628, 39);
            this.gb_Area_Select.TabIndex = 1;
            this.gb_Area_Select.TabStop = false;
            this.gb_Area_Select.Text = "Выбранный населенный пункт :";
            // 
            // text_Atea
            // 
            this.text_Atea.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Atea.Enabled = false;
            this.text_Atea.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.text_Atea.Location = new System.Drawing.Point(3, 16);
            this.text_Atea.Name = "text_Atea";
            this.text_Atea.ReadOnly = true;
            this.text_Atea.Size = new System.Drawing.Size(622, 20);
            this.text_Atea.TabIndex = 0;
            this.text_Atea.TabStop = false;
            // 
            // groupBox1
            // 
            this.groupBox1.AutoSize = true;
            this.groupBox1.Controls.Add(this.text_Index);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(3, 3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(628, 39);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Почтовый индекс :";
            // 
            // text_Index
            // 
            this.text_Index.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Index.Location = new System.Drawing.Point(3, 16);
            this.text_Index.Name = "text_Index";
            this.text_Index.Size = new System.Drawing.Size(622, 20);
            this.text_Index.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.AutoSize = true;
            this.groupBox2.Controls.Add(this.text_Street);
            this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox2.Location = new System.Drawing.Point(3, 93);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(628, 39);
            this.groupBox2.TabIndex = 2;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Выбранная улица :";
            // 
            // text_Street
            // 
            this.text_Street.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Street.Enabled = false;
            this.text_Street.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.text_Street.Location = new System.Drawing.Point(3, 16);
            this.text_Street.Name = "text_Street";
            this.text_Street.ReadOnly = true;
            this.text_Street.Size = new System.Drawing.Size(622, 20);
            this.text_Street.TabIndex = 0;
            this.text_Street.TabStop = false;
            // 
            // groupBox4
            // 
            this.groupBox4.AutoSize = true;
            this.groupBox4.Controls.Add(this.text_Result);
            this.groupBox4.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox4.Location = new System.Drawing.Point(3, 183);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(628, 39);
            this.groupBox4.TabIndex = 4;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Окончательный результат :";
            // 
            // text_Result
            // 
            this.text_Result.Dock = System.Windows.Forms.DockStyle.Top;
            this.text_Result.Enabled = false;
            this.text_Result.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.text_Result.Location = new System.Drawing.Point(3, 16);
            this.text_Result.Name = "text_Result";
            this.text_Result.ReadOnly = true;
            this.text_Result.Size = new System.Drawing.Size(622, 20);
            this.text_Result.TabIndex = 0;
            this.text_Result.TabStop = false;
            // 
            // UC_House
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UC_House";
            this.Size = new System.Drawing.Size(634, 276);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.gb_Area_Select.ResumeLayout(false);
            this.gb_Area_Select.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox text_FullHouse;
        private System.Windows.Forms.GroupBox gb_Area_Select;
        private System.Windows.Forms.TextBox text_Atea;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.TextBox text_Index;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox text_Street;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.TextBox text_Result;



    }
}
