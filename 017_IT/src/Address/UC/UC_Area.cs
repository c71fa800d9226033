/*
 * A WinForms control for choosing a settlement, driven by the manager `am`. The user's search
 * text, typed in upper case, goes to am.Areas_Find, and the manager's Areas_Ready, Obl_Ready and
 * Rayon_Ready events refill the result list and the region and district combos. Committed combo
 * choices are passed back to the manager as filters. Picking a list entry stores it in the
 * manager, shows its full name and rechecks readiness. Init_Internal restores the last search from
 * the manager, and InitEvent_Internal wires every handler, so both need `am` assigned first.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace IT.Address.UC
{
    public partial class UC_Area : UC_Base
    {
        /// <summary>
        /// Callback run by btn_NoArea; only the Action constructor sets it, and Init_Internal hides
        /// the button when it is null.
        /// </summary>
        private Action noArea;

        public Common.DTO.RF_AREAS AM_Area
        {
            // Reads the selection that listBox_Areas_SelectedIndexChanged stored in the manager,
            // not the list box's own selection.
            get { return am.Area_Selected; }
        }

        /// <summary>
        /// Введенный в UC текст во время поиска
        /// </summary>
        public string UI_Find
        {
            get
            {
                return this.text_Find.Text;
            }
        }
        public override bool IsReady
        {
            // Readiness comes only from the manager's selection; the setter just forwards to the
            // base and does not change what this getter returns.
            get { return am != null && am.Area_Selected != null; }
            protected set
            {
                base.IsReady = value;
            }
        }

        public UC_Area()
        {
            InitializeComponent();

            // List items are shown by their NAME_RUS property; Reset_Internal sets it again after
            // detaching the data source.
            listBox_Areas.DisplayMember = "NAME_RUS";
        }
        /// <summary>
        /// для внутреннего использования
        /// </summary>
        /// <param name="am"></param>
        internal UC_Area(AddressManager am)
            : this()
        {
            // Init(am) is deferred to the Load event, so the manager is attached only once the
            // control loads.
            this.Load += (s, e) => Init(am);
        }
        /// <summary>
        /// Передаем делегат для окна Без населенного пункта
        /// </summary>
        /// <param name="noAddress"></param>
        public UC_Area(Action noAddress)
            : this()
        {
            this.noArea = noAddress;
        }

        internal override void Init_Internal()
        {
            base.Init_Internal();
            this.btn_NoArea.Visible = this.noArea != null; // если делегат пуст, то и от кнопки смысла нет
            // The last search text kept in the manager is shown again, and the search is rerun
            // only when that text is non-empty.
            this.text_Find.Text = am.Area_TextFind;
            if (!string.IsNullOrEmpty(am.Area_TextFind))
                am.Areas_Find(am.Area_TextFind);
        }

        internal override void InitEvent_Internal()
        {
            // Enter fires when focus moves onto the button, so tabbing to it or clicking it starts
            // the search.
            this.btn_Find.Enter += (s, e) => this.Act_Area_Find();
            // Act_Area_Find always returns true, so a Return key press runs the search and is
            // marked handled; other keys are left unhandled.
            this.text_Find.KeyUp += (s, e) => e.Handled = (e.KeyCode == Keys.Return && this.Act_Area_Find());

            this.am.Obl_Ready += new EventHandler(am_Obl_Ready);
            this.am.Areas_Ready += new EventHandler(am_Areas_Ready);
            this.am.Rayon_Ready += new EventHandler(am_Rayon_Ready);

            // SelectionChangeCommitted fires only for user choices, so refilling Items in the
            // Ready handlers does not call Obl_Select or Rayon_Select again.
            this.combo_Area_Obl.SelectionChangeCommitted += (s, e) =>
                this.am.Obl_Select((Common.DTO.RF_AREAS)this.combo_Area_Obl.SelectedItem);
            this.combo_Area_Rayon.SelectionChangeCommitted += (s, e) =>
                this.am.Rayon_Select((Common.DTO.RF_AREAS)this.combo_Area_Rayon.SelectedItem);

            this.listBox_Areas.SelectedIndexChanged += new EventHandler(listBox_Areas_SelectedIndexChanged);
            this.listBox_Areas.DoubleClick += (s, e) => this.OnReady();

            // обработка выбора адреса из окончательного списка нажатием Enter
            this.listBox_Areas.KeyUp += (s, e) => e.Handled = e.KeyCode == Keys.Return && this.OnReady();
        }

        void listBox_Areas_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.Debug("listBox_Areas_SelectedIndexChanged()");
            try
            {
                // `as` yields null when nothing is selected; the null still reaches Area_Select,
                // but the name box and readiness check change only for a real item, so an emptied
                // list leaves the old name displayed.
                IT.Address.Common.DTO.RF_AREAS resultSelect = this.listBox_Areas.SelectedItem as IT.Address.Common.DTO.RF_AREAS;

                this.am.Area_Select(resultSelect);
                if (resultSelect != null)
                {
                    this.text_Atea_Selected.Text = resultSelect.FULL_NAME;
                    this.OnCheckReady();
                }
            }
            catch (Exception ex)
            {
                this.Error(ex, "listBox_Areas_SelectedIndexChanged()");
                throw;
            }
        }

        void am_Obl_Ready(object sender, EventArgs e)
        {
            this.Debug("am_Obl_Ready()");
            try
            {
                // Items are cleared before AddRange so the combo holds only the manager's current
                // region list.
                this.combo_Area_Obl.Items.Clear();
                this.combo_Area_Obl.Items.AddRange(this.am.Obl_List);
                this.SetControlState();
            }
            catch (Exception ex)
            {
                this.Error(ex, "am_Obl_Ready()");
                throw;
            }
        }

        void am_Areas_Ready(object sender, EventArgs e)
        {
            this.Debug("am_Areas_Ready()");
            try
            {
                IT.Address.Common.DTO.RF_AREAS[] areasList = this.am.Areas_GetString();
                UC_Base.FillList(this.listBox_Areas, areasList);
                this.SetControlState();
            }
            catch (Exception ex)
            {
                this.Error(ex, "am_Areas_Ready()");
                throw;
            }
        }

        /// <summary>
        /// Unlike the region handler, a null district list is tolerated and simply leaves the combo
        /// empty.
        /// </summary>
        void am_Rayon_Ready(object sender, EventArgs e)
        {
            this.Debug("am_Rayon_Ready()");
            try
            {
                // A null district list leaves the combo empty, but control state is still
                // refreshed.
                this.combo_Area_Rayon.Items.Clear();
                if (this.am.Rayon_List != null)
                {
                    this.combo_Area_Rayon.Items.AddRange(this.am.Rayon_List);
                }
                this.SetControlState();
            }
            catch (Exception ex)
            {
                this.Error(ex, "am_Rayon_Ready()");
                throw;
            }
        }

        /// <summary>
        /// Returns true only so the KeyUp handler can combine it with the key test in one
        /// expression.
        /// </summary>
        private bool Act_Area_Find()
        {
            this.am.Areas_Find(this.text_Find.Text);
            return true;
        }

        private void btn_NoArea_Click(object sender, EventArgs e)
        {
            this.Debug("btn_NoArea_Click()");
            try
            {
                // Exceptions from the callback are logged and swallowed, whereas the Ready and
                // selection handlers rethrow.
                this.noArea();
            }
            catch (Exception ex)
            {
                this.Error(ex, "btn_NoArea_Click()");
            }
        }

        protected override void Reset_Internal()
        {
            base.Reset_Internal();

            // The manager is reset first, then the UI; DataSource is set to null before
            // Items.Clear because WinForms does not allow changing Items while a data source is
            // bound.
            this.am.Reset();
            this.combo_Area_Rayon.Items.Clear();
            this.combo_Area_Obl.Items.Clear();
            this.listBox_Areas.DataSource = null;
            this.listBox_Areas.Items.Clear();
            this.listBox_Areas.DisplayMember = "NAME_RUS";
            this.text_Find.Text = null;
        }

        protected override void SetControlState_Internal()
        {
            base.SetControlState_Internal();

            // Each combo is enabled only when it has items; for example, a null district list
            // leaves zero items and a disabled district combo.
            this.combo_Area_Obl.Enabled = this.combo_Area_Obl.Items.Count > 0;
            this.combo_Area_Rayon.Enabled = this.combo_Area_Rayon.Items.Count > 0;
        }
    }
}
