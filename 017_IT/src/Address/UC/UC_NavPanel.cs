/*
 * Bottom-docked wizard navigation bar with Back, Next, Cancel and Ok buttons. The Nav* events
 * forward subscriptions straight to the buttons' Click events. NavSettings keeps the step counter
 * and mirrors the Next and Ok Enabled flags onto the buttons. On Load, Back and Next are wired to
 * OnStepChange, which moves CurrentStep, recomputes button states through SetControlState and
 * raises NavStepChanged.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using IT.Address.Properties;


namespace IT.Address.UC {
    public class UC_NavPanel : UserControl {


        /// <summary>
        /// Subscribers attach to the button itself, so they run alongside the step handler added on
        /// Load.
        /// </summary>
        [Description("Нажата кнопка 'btn_Back'")]
        public event EventHandler NavBack {
            add { btn_Back.Click += value; }
            remove { btn_Back.Click -= value; }
        }

        [Description("Нажата кнопка 'btn_Cancel'")]
        public event EventHandler NavCancel {
            add { btn_Cancel.Click += value; }
            remove { btn_Cancel.Click -= value; }
        }

        [Description("Нажата кнопка 'btn_Next'")]
        public event EventHandler NavNex {
            add { btn_Next.Click += value; }
            remove { btn_Next.Click -= value; }
        }

        [Description("Нажата кнопка 'btn_Ok'")]
        public event EventHandler NavOk {
            add { btn_Ok.Click += value; }
            remove { btn_Ok.Click -= value; }
        }

        /// <summary>
        /// Raised by OnStepChange after CurrentStep and the button states are updated, both for
        /// button clicks and for calls to Back or Next.
        /// </summary>
        [Description("Изменилась позиция")]
        public event EventHandler NavStepChanged;



        public NavSettings Nav { get; private set; }



        /// <summary>
        /// ExpandableObjectConverter lets the designer's property grid show Nav as an expandable
        /// group. The DefaultValue attributes only mark defaults for the designer, while
        /// Init_Default assigns the actual values.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public class NavSettings {

            UC_NavPanel parent;

            [Description("Общее число шагов")]
            [DefaultValue((byte)2)]
            public byte AllSteps { get; set; }

            [Description("Актуальный шаг")]
            [DefaultValue((byte)0)]
            public byte CurrentStep { get; set; }

            /// <summary>
            /// There is no backing field: the value lives in btn_Next.Enabled, so SetControlState
            /// overwrites it on Load and on every step change.
            /// </summary>
            [DefaultValue(false)]
            public bool HasEnabledNext { get { return parent.btn_Next.Enabled; } set { parent.btn_Next.Enabled = value; } }

            [DefaultValue(false)]
            public bool HasEnabledOk { get { return parent.btn_Ok.Enabled; } set { parent.btn_Ok.Enabled = value; } }



            public NavSettings(UC_NavPanel parent) {
                Requires.NotNull(parent, "parent");
                this.parent = parent;

                Init_Default();
            }

            void Init_Default() {
                AllSteps = 2;
                CurrentStep = 0;
                HasEnabledNext = false;
                HasEnabledOk = false;

                // Deferred to Load so the button states reflect AllSteps and CurrentStep values
                // assigned after construction.
                parent.Load += (s, e) => SetControlState();
            }

            internal void SetControlState() {
                parent.btn_Back.Enabled = CurrentStep > 0;
                // AllSteps - 1 is computed as int, so with AllSteps 0 the bound is -1 and Next
                // stays disabled. With AllSteps 2 and CurrentStep 1, Next is disabled and Back
                // enabled.
                parent.btn_Next.Enabled = CurrentStep < AllSteps - 1;

            }
        }



        public UC_NavPanel() {
            InitializeComponent();
            // NavSettings writes to btn_Next and btn_Ok while it is being constructed, so it must
            // be created after InitializeComponent.
            Nav = new NavSettings(this);
            Dock = DockStyle.Bottom;
        }



        public void Back() {
            OnStepChange(false);
        }

        public void Next() {
            OnStepChange(true);
        }



        private void UC_NavPanel_Load(object sender, EventArgs eee) {
            NavBack += (s, e) => OnStepChange(false);
            NavNex += (s, e) => OnStepChange(true);
        }

        /// <summary>
        /// The increment is bounded by AllSteps and the decrement stops at 0. At step 0, Back
        /// changes nothing but still re-raises NavStepChanged.
        /// </summary>
        void OnStepChange(bool isInc) {
            if(isInc)
                if(Nav.CurrentStep < Nav.AllSteps)
                    Nav.CurrentStep++;

            if(!isInc) 
                if(Nav.CurrentStep > 0)
                    Nav.CurrentStep--;

            Nav.SetControlState();

            if(NavStepChanged != null)
                NavStepChanged(this, EventArgs.Empty);
        }



        #region Component Designer generated code

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.btn_Back = new System.Windows.Forms.Button();
            this.btn_Next = new System.Windows.Forms.Button();
            this.btn_Ok = new System.Windows.Forms.Button();
            this.btn_Cancel = new System.Windows.Forms.Button();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 4;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 25F));
            this.tableLayoutPanel1.Controls.Add(this.btn_Back, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.btn_Next, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.btn_Ok, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.btn_Cancel, 2, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(544, 73);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // btn_Back
            // 
            this.btn_Back.AutoSize = true;
            this.btn_Back.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Back.Image = Resources.Arrow_Left_24x24;
            this.btn_Back.Location = new System.Drawing.Point(63, 13);
            this.btn_Back.Name = "btn_Back";
            this.btn_Back.Size = new System.Drawing.Size(75, 47);
            this.btn_Back.TabIndex = 0;
            this.btn_Back.Text = "Назад";
            this.btn_Back.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn_Back.UseVisualStyleBackColor = true;
            // 
            // btn_Next
            // 
            this.btn_Next.AutoSize = true;
            this.btn_Next.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Next.Image = Resources.Arrow_Right_24x24;
            this.btn_Next.Location = new System.Drawing.Point(144, 13);
            this.btn_Next.Name = "btn_Next";
            this.btn_Next.Size = new System.Drawing.Size(75, 47);
            this.btn_Next.TabIndex = 1;
            this.btn_Next.Text = "Далее";
            this.btn_Next.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn_Next.UseVisualStyleBackColor = true;
            // 
            // btn_Ok
            // 
            this.btn_Ok.AutoSize = true;
            this.btn_Ok.Dock = System.Windows.Forms.DockStyle.Left;
            this.btn_Ok.Image = Resources.Confirm_24x24;
            this.btn_Ok.Location = new System.Drawing.Point(406, 13);
            this.btn_Ok.Name = "btn_Ok";
            this.btn_Ok.Size = new System.Drawing.Size(75, 47);
            this.btn_Ok.TabIndex = 2;
            this.btn_Ok.Text = "Ok";
            this.btn_Ok.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn_Ok.UseVisualStyleBackColor = true;
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.AutoSize = true;
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Cancel.Image = Resources.Cancel_24x24;
            this.btn_Cancel.Location = new System.Drawing.Point(320, 13);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(80, 47);
            this.btn_Cancel.TabIndex = 3;
            this.btn_Cancel.Text = "Отмена";
            this.btn_Cancel.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.btn_Cancel.UseVisualStyleBackColor = true;
            // 
            // UC_NavPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "UC_NavPanel";
            this.Size = new System.Drawing.Size(544, 73);
            this.Load += new System.EventHandler(this.UC_NavPanel_Load);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Button btn_Back;
        private System.Windows.Forms.Button btn_Next;
        private System.Windows.Forms.Button btn_Ok;
        private System.Windows.Forms.Button btn_Cancel;

        #endregion


    }
}
