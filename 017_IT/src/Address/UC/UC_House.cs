/*
 * A WinForms control that collects the postal index and house part of an address for the
 * settlement and street already held in the manager `am`. When the page opens again, Init_Internal
 * refills its boxes from the manager so values persist between pages. Each edit of the index or
 * house text rebuilds the combined read-only result line and rechecks readiness.
 */
using System;
using System.Windows.Forms;


namespace IT.Address.UC
{
    public partial class UC_House : UC_Base
    {
        #region Свойства

        public override bool IsReady
        {
            get
            {
                // Ready only when both the index and the house text are non-empty; the chosen
                // settlement and street are not checked here.
                return !string.IsNullOrEmpty(this.text_Index.Text) && !string.IsNullOrEmpty(this.text_FullHouse.Text);
            }
            protected set
            {
                base.IsReady = value;
            }
        }


        /// <summary>
        /// Почтовый индекс, вводимый пользователем
        /// </summary>
        public string UI_PoastalIndex
        {
            get { return this.text_Index.Text; }
        }

        /// <summary>
        /// Адрес внесенный пользователем
        /// </summary>
        public string UI_FullHouse
        {
            get { return this.text_FullHouse.Text; }
        }


        #endregion

        public UC_House()
        {
            InitializeComponent();
        }

        internal override void Init_Internal()
        {
            base.Init_Internal();

            // при новом открытии страницы, брать значения из менеджера, чтобы значения сохранялись при передвижении между страницами
            if (this.am.Area_Selected != null)
                this.text_Atea.Text = this.am.Area_Selected.FULL_NAME;
            if(this.am.Street_Selected != null)
                this.text_Street.Text = this.am.Street_Selected.ToString();
            if (this.am.Address_Selected != null)
            {
                // Index and house text are restored only when the manager already holds an
                // address.
                this.text_Index.Text = this.am.Address_Selected.POST_INDEX;
                this.text_FullHouse.Text = this.am.Address_Selected.FullHouse;
            }
        }
        internal override void InitEvent_Internal()
        {
            base.InitEvent_Internal();
            this.text_Index.TextChanged += this.text_TextChanged;
            this.text_FullHouse.TextChanged += this.text_TextChanged;
        }

        private void text_TextChanged(object sender, EventArgs e)
        {
            // The result joins index, settlement full name, street and house with ", ", for
            // example "123456, <settlement>, <street>, 5"; a null street becomes an empty segment
            // under String.Format.
            this.text_Result.Text = String.Format("{0}, {1}, {2}, {3}",
                this.UI_PoastalIndex,
                this.am.Area_Selected.FULL_NAME,
                this.am.Street_Selected,
                this.UI_FullHouse
                );
            // Readiness is rechecked on every keystroke, since IsReady depends on both text boxes.
            this.OnCheckReady();
        }

    }
}
