namespace Анкета
{
    partial class Анкеты
    {
        /// <summary>
        /// Обязательная переменная конструктора.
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

        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.анкета1 = new DevExpress.XtraEditors.SimpleButton();
            this.анкета2 = new DevExpress.XtraEditors.SimpleButton();
            this.анкета3 = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // анкета1
            // 
            this.анкета1.Location = new System.Drawing.Point(12, 9);
            this.анкета1.Name = "анкета1";
            this.анкета1.Size = new System.Drawing.Size(75, 23);
            this.анкета1.TabIndex = 0;
            this.анкета1.Text = "Анкета 1";
            // 
            // анкета2
            // 
            this.анкета2.Location = new System.Drawing.Point(12, 39);
            this.анкета2.Name = "анкета2";
            this.анкета2.Size = new System.Drawing.Size(75, 23);
            this.анкета2.TabIndex = 1;
            this.анкета2.Text = "Анкета 2";
            // 
            // анкета3
            // 
            this.анкета3.Location = new System.Drawing.Point(12, 69);
            this.анкета3.Name = "анкета3";
            this.анкета3.Size = new System.Drawing.Size(75, 23);
            this.анкета3.TabIndex = 2;
            this.анкета3.Text = "Анкета 3";
            // 
            // Анкеты
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(241, 278);
            this.Controls.Add(this.анкета3);
            this.Controls.Add(this.анкета2);
            this.Controls.Add(this.анкета1);
            this.Name = "Анкеты";
            this.Text = "Анкеты";
            this.ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraEditors.SimpleButton анкета1;
        private DevExpress.XtraEditors.SimpleButton анкета2;
        private DevExpress.XtraEditors.SimpleButton анкета3;
    }

}
