using System;
using System.Drawing;
using System.Windows.Forms;
using IT.Address.Common.DTO;
using IT.Address.UC;
using IT.Data;

namespace IT.Address
{
    /// <summary>
    /// The address picker: a wizard of three pages, settlement, street, then house and postal
    /// code, over one AddressManager. Ok saves the address (a new record when it differs from the
    /// one opened) and leaves its id in IdAddress.
    /// </summary>
    internal class frmMain : Form
    {
        private readonly IAddressDataAdapter da;
        private readonly AddressManager am;
        private readonly UC_Base[] pages;
        private readonly Panel panel_Page;
        private readonly UC_NavPanel nav;
        private readonly ToolStripStatusLabel lb_Status;

        /// <summary> Id of the chosen address; the opened one until Ok saves another. </summary>
        public long IdAddress { get; private set; }

        public frmMain(IAddressDataAdapter da, int idAreaRoot) : this(da, idAreaRoot, 0) { }

        private frmMain(IAddressDataAdapter da, int idAreaRoot, long id)
        {
            Requires.NotNull(da, "da");
            this.da = da;
            am = new AddressManager(da, idAreaRoot);
            Text = "Выбор адреса";
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(640, 460);

            pages = new UC_Base[] { new UC_Area(am), new UC_Street(), new UC_House() };
            panel_Page = new Panel { Dock = DockStyle.Fill };
            nav = new UC_NavPanel();
            nav.Nav.AllSteps = (byte)pages.Length;
            var status = new StatusStrip();
            lb_Status = new ToolStripStatusLabel();
            status.Items.Add(lb_Status);
            Controls.Add(panel_Page);
            Controls.Add(nav);
            Controls.Add(status);

            foreach (var page in pages)
            {
                page.CheckReady += (s, e) => SetNavState();
                // double click or Enter in a list moves on
                page.Ready += (s, e) => { if (nav.Nav.CurrentStep < pages.Length - 1) nav.Next(); };
            }
            nav.NavStepChanged += (s, e) => ShowPage();
            nav.NavOk += (s, e) => Save();
            nav.NavCancel += (s, e) => { DialogResult = DialogResult.Cancel; Close(); };
            FactoryHelper.Def.StatusChanged += OnStatusChanged;
            FormClosed += (s, e) => FactoryHelper.Def.StatusChanged -= OnStatusChanged;
            Shown += (s, e) => SetNavState();

            // An address that exists opens on the last page, with its settlement and street chosen.
            var address = id > 0 ? da.Get_Address(id) : null;
            if (address != null)
            {
                am.Address_Select(address);
                IdAddress = id;
                nav.Nav.CurrentStep = (byte)(pages.Length - 1);
            }
            ShowPage();
        }

        private UC_Base Page { get { return pages[nav.Nav.CurrentStep]; } }

        private void ShowPage()
        {
            var page = Page;
            // the page goes on the form first: its lists bind only there
            if (!panel_Page.Controls.Contains(page))
            {
                panel_Page.Controls.Clear();
                page.Dock = DockStyle.Fill;
                panel_Page.Controls.Add(page);
            }
            // the street and house pages show what the pages before them chose
            if (!(page is UC_Area))
                page.Init(am);
            SetNavState();
        }

        private void SetNavState()
        {
            bool last = nav.Nav.CurrentStep == pages.Length - 1;
            nav.Nav.HasEnabledNext = !last && Page.IsReady;
            nav.Nav.HasEnabledOk = last && Page.IsReady && am.Street_Selected != null;
        }

        private void Save()
        {
            var house = (UC_House)pages[pages.Length - 1];
            if (!house.IsReady || am.Street_Selected == null)
                return;
            var a = am.Address_Selected;
            if (a == null || a.ID_RF_STREET != am.Street_Selected.ID || a.POST_INDEX != house.UI_PoastalIndex || a.FullHouse != house.UI_FullHouse)
            {
                a = new LT_ADDRESS { ID_RF_STREET = am.Street_Selected.ID, POST_INDEX = house.UI_PoastalIndex, FULL_HOUSE = house.UI_FullHouse, State = DataState.Added };
                if (!da.Set_Address(ref a))
                    return;
            }
            IdAddress = a.ID;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void OnStatusChanged(object sender, EventArgs<int, string> e)
        {
            lb_Status.Text = e.Value2;
        }

        /// <summary>
        /// Shows the picker modally over the parent window (none when IntPtr.Zero), opened on
        /// address id when it is above 0. Returns the chosen address id, or id when cancelled.
        /// </summary>
        public static long Show(IAddressDataAdapter da, int idAreaRoot, IntPtr parent, long id)
        {
            using (var f = new frmMain(da, idAreaRoot, id))
            {
                var r = parent == IntPtr.Zero ? f.ShowDialog() : f.ShowDialog((Win32)parent);
                return r == DialogResult.OK ? f.IdAddress : id;
            }
        }
    }
}
