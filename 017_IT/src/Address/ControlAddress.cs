/*
 * A WinForms user control, also registered for COM, lets a user pick a settlement and a street
 * through popup searches, type a postal index and house text, and save them as an address record.
 * Init must run first: it creates the data adapter and the AddressManager, and the IdAddress,
 * IdArea and IdStreet setters throw on any change until then. The search handlers set IdArea and
 * IdStreet, whose setters call SetControlState to enable the next fields and raise AddressChanged.
 * SetAddress writes the typed values through the adapter and keeps the returned id. The Access
 * methods let a host read, move and resize the group boxes by a numeric id.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Runtime.InteropServices;

using IT.Address.Common;
using IT.Address.Common.DTO;
using IT.Logger;
using IT.Address.UC;
using DataState = IT.Data.DataState;

namespace IT.Address
{
    [Guid(ClassId)]
    [ComSourceInterfaces("IT.Address.IControlAddress_Events")]
    [ClassInterface(ClassInterfaceType.None)]
    [Microsoft.VisualBasic.ComClass(ClassId, InterfaceId, EventsId)]
    [ComVisible(true)]
    public class ControlAddress : UserControl, IControlAddress, ILogger
    {
        private const string this_ = "IT.Address.ControlAddress";
        /// <summary>
        /// Numeric ids taken by the Access methods, 1 through 6; an int outside this range makes
        /// the getters return Int32.MinValue and the setters do nothing.
        /// </summary>
        private enum ControlId
        {
            Control = 1,
            Index = 2,
            Area = 3,
            Street = 4,
            House = 5,
            Result = 6
        }

        #region COM Registration
      /// <summary>
      /// Runs when the assembly is registered for COM and hands the type to ComRegistration for
      /// control-specific registration.
      /// </summary>
      [ComRegisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        static void Register(Type t)
        {
            LocalLogger.Debug("{0}.Register({1})", this_, t);
         ComRegistration.RegisterControl(t);
        }
      
        [ComUnregisterFunction, EditorBrowsable(EditorBrowsableState.Never)]
        static void Unregister(Type t)
        {
            LocalLogger.Debug("{0}.Unregister({1})", this_, t);
         ComRegistration.UnregisterControl(t);
        }
        #endregion

        #region Consts
        /// <summary>
        /// These ids feed the Guid and ComClass attributes, so changing any of them changes the
        /// identity under which COM hosts find the class and its events.
        /// </summary>
        public const string ClassId = "A6B7AE1E-DD77-4825-8538-F95BB6056887";
        public const string EventsId = "DA6F6B51-C3E0-42C2-9853-1760BF717982";
        public const string InterfaceId = "9A8A8A60-F644-4ACE-8C96-E22C467D72E6";
        #endregion

        #region Fields
        /// <summary>
        /// am and da stay null until Init; isInit tests both, and the id fields use 0 for nothing
        /// selected.
        /// </summary>
        private AddressManager am;
        private IAddressDataAdapter da;
        private long idAddress;
        private long idArea;
        private long idStreet;
        #endregion

        public ControlAddress()
        {
            InitializeComponent();
        }

        #region Propeties
        /// <summary>
        /// Equal values return early, so no duplicate AddressChanged; a new value needs Init and
        /// raises AddressChanged with it.
        /// </summary>
        public long IdAddress { get { return idAddress; } set { if (idAddress == value) return; CheckInit(); idAddress = value; OnAddressChanged(value); } }

        /// <summary>
        /// IdArea and IdStreet rerun SetControlState, which also raises AddressChanged with the
        /// current IdAddress.
        /// </summary>
        public long IdArea { get { return idArea; } set { if (idArea == value) return; CheckInit(); idArea = value; SetControlState(); } }

        public long IdStreet { get { return idStreet; } set { if (idStreet == value) return; CheckInit(); idStreet = value; SetControlState(); } }

        public string FullHouse { get { return text_FullHouse.Text; } set { text_FullHouse.Text = value; } }
        #endregion

        /// <summary>
        /// Order matters: the adapter is created before the manager that takes it, SetControlState
        /// disables street and house while both ids are 0, and only then is startIdAddress loaded;
        /// errors are logged and rethrown.
        /// </summary>
        public bool Init(String dbLogin, String dbPassword, Int32 idAreaRoot, Int64 startIdAddress)
        {
            this.Debug("Init()");
            try
            {
                da = FactoryHelper.Def.Create_DA(dbLogin, dbPassword);
                am = new AddressManager(da, idAreaRoot);
                SetControlState();
                InitAddress(startIdAddress);

                return isInit;
            }
            catch (Exception e)
            {
                this.Error(e, "Init()");
                throw;
            }
        }

        private Boolean isInit { get { return this.da != null && this.am != null; } }

        public event Action<Int64> AddressChanged;

        /// <summary>
        /// The record, marked Added, goes to Set_Street by ref, and its ID is read back from that
        /// same record afterwards.
        /// </summary>
        public Int64 CreateStreet(Int64 idArea, Int64 idStreetType, String name)
        {
            var street = new RF_STREET() { ID_RF_AREAS = idArea, ID_RF_STREET_TYPE = idStreetType, NAME = name, State = DataState.Added };
            da.Set_Street(ref street);
            return street.ID;
        }

        /// <summary>
        /// The street must exist and the address text be non-empty before anything is written; the
        /// postal index is not checked, and failures are logged under the label SetAddress() and
        /// rethrown.
        /// </summary>
        public Int64 CreateAddress(String postalIndex, Int64 idStreet, String address)
        {
            try
            {
                var street = da.Get_Street(idStreet);
                if (street == null)
                    throw new ArgumentException("Не найдена улица с id = " + idStreet.ToString(), "idStreet");
                if (String.IsNullOrEmpty(address))
                    throw new ArgumentNullException("address");
                var a = new LT_ADDRESS() { FULL_HOUSE = address, ID_RF_STREET = idStreet, POST_INDEX = postalIndex, State = DataState.Added };
                da.Set_Address(ref a);
                return a.ID;

            }
            catch (Exception e)
            {
                this.Error(e, "SetAddress()");
                throw;
            }
        }

        /// <summary>
        /// With IdAddress 0 the text box values go through CreateAddress. Otherwise the same checks
        /// run here and a record built from the current fields, also marked Added, is written;
        /// IdAddress then takes the id the adapter set, raising AddressChanged when it differs.
        /// </summary>
        public Int64 SetAddress()
        {
            if (IdAddress==0)
                IdAddress = CreateAddress(this.text_Index.Text, this.idStreet, this.text_FullHouse.Text);
            else
            {
                var street = da.Get_Street(idStreet);
                if (street == null)
                    throw new ArgumentException("Не найдена улица с id = " + idStreet.ToString(), "idStreet");
                if (String.IsNullOrEmpty(text_FullHouse.Text))
                    throw new ArgumentNullException("address");
                var a = new LT_ADDRESS() {FULL_HOUSE = this.text_FullHouse.Text, ID_RF_STREET = idStreet, POST_INDEX = this.text_Index.Text, State = DataState.Added};
                da.Set_Address(ref a);
                IdAddress = a.ID;
            }
             
            return IdAddress;
            
            
        }

        private Boolean CheckInit()
        {
            if (!this.isInit)
                throw new InvalidOperationException("Need execute Init()");
            return isInit;
        }

        /// <summary>
        /// Shared by all four text boxes. With Init done, area text longer than four characters
        /// (five or more) opens the area search while no area is chosen, and street text longer
        /// than three opens the street search while no street is chosen. The result label is
        /// refreshed for every change, before Init as well.
        /// </summary>
        private void Act_TextChanged(Object sender, EventArgs e)
        {
            var tb = sender as TextBox;
            if (isInit && tb != null && tb.Text.Length > 3)
            {
                if (tb == text_Area)
                {
                    if (this.IdArea == 0 && tb.Text.Length > 4)
                        btn_Area_Click(this, EventArgs.Empty);
                }
                else if (tb == text_Street)
                {
                    if (this.IdStreet == 0)
                        btn_Street_Click(this, EventArgs.Empty);
                }
            }

            this.UpdateResult();
        }

        /// <summary>
        /// The search uses only the last word of the area text. On confirmation IdArea is set
        /// before the text box, so the TextChanged that follows sees a non-zero IdArea and does not
        /// reopen the popup; exceptions are logged and not rethrown.
        /// </summary>
        private void btn_Area_Click(Object sender, EventArgs e)
        {
            this.Debug("btn_Area_Click()");
            try
            {
                am.Areas_Find(UC_Base.Get_LastWord(text_Area.Text));
                var uc = new UC_Area(am);
                if (frmPopUp.Show(uc, "Поиск населенных пунктов", this))
                {
                    this.IdArea = this.am.Area_Selected.ID;
                    this.text_Area.Text = this.am.Area_Selected.FULL_NAME;
                    this.text_Area.Enabled = false;
                    this.text_Street.Select();
                }
            }
            catch (Exception ex)
            {
                this.Error(ex, "btn_Area_Click()");
            }
        }

        /// <summary>
        /// Unlike the area search, UC_Street gets the whole street text. IdStreet is likewise set
        /// before the text, so the following TextChanged does not reopen the search.
        /// </summary>
        private void btn_Street_Click(Object sender, EventArgs e)
        {
            this.Debug("btn_Street_Click()");
            try
            {
                var uc = new UC_Street();
                uc.Init(am, this.text_Street.Text);
                if (frmPopUp.Show(uc, "Поиск улиц", this))
                {
                    this.IdStreet = uc.AM_Street.ID;
                    this.text_Street.Text = uc.AM_Street.ToString();
                    this.text_Street.Enabled = false;
                    this.text_FullHouse.Select();
                }

            }
            catch (Exception ex)
            {
                this.Error(ex, "btn_Street_Click()");
            }
        }

        /// <summary>
        /// For index 101000, area A, street B and house 1 the label reads "101000, A, B 1"; empty
        /// boxes leave their separators in place.
        /// </summary>
        private void UpdateResult()
        {
            this.lb_Result.Text = String.Format("{0}, {1}, {2} {3}",
                                                 text_Index.Text, text_Area.Text, text_Street.Text, text_FullHouse.Text);
        }

        /// <summary>
        /// Street entry unlocks only once an area is chosen and house entry only once a street is
        /// chosen.
        /// </summary>
        private void SetControlState()
        {
            text_Street.Enabled = this.IdArea > 0;
            btn_Street.Enabled = this.IdArea > 0;
            text_FullHouse.Enabled = this.IdStreet > 0;

            OnAddressChanged(this.IdAddress);
        }

        /// <summary>
        /// The delegate is copied first so a handler removed between the null check and the call
        /// cannot turn it into a null invocation.
        /// </summary>
        private void OnAddressChanged(Int64 value)
        {
            var temp = AddressChanged;
            if (temp!=null)
                temp(value);
        }

        /// <summary>
        /// Ids of 0 or less, or ids with no stored record, leave the control blank. The field
        /// idAddress is set directly, so no event fires here; the IdArea and IdStreet setters later
        /// raise AddressChanged with the loaded id. The ids are assigned before each text box, so
        /// the TextChanged handlers open no popup. House text falls back to la.FullHouse when
        /// FULL_HOUSE is empty, and area and street are locked as after a manual pick.
        /// </summary>
        private void InitAddress(Int64 id)
        {
            if (id > 0)
            {
                var la = da.Get_Address(id);
                if (la != null)
                {
                    idAddress = id;

                    var rfs = da.Get_Street(la.ID_RF_STREET);
                    var rfa = da.Get_Area(rfs.ID_RF_AREAS);
                    am.Area_Select(rfa);
                    am.Street_Select(rfs);

                    text_Index.Text = la.POST_INDEX;
                    IdArea = rfa.ID;
                    text_Area.Text = rfa.FULL_NAME;
                    IdStreet = rfs.ID;
                    text_Street.Text = rfs.ToString();

                    text_FullHouse.Text = !String.IsNullOrEmpty(la.FULL_HOUSE) ? la.FULL_HOUSE : la.FullHouse;

                    text_Area.Enabled = false;
                    text_Street.Enabled = false;
                }
            }
        }

        #region Designer

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Releases the designer container when disposing; the child controls are released by the
        /// base class.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: four group boxes in a two-by-two grid above the result box, with every
        /// text box routed to Act_TextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.text_Index = new System.Windows.Forms.TextBox();
            this.text_FullHouse = new System.Windows.Forms.TextBox();
            this.text_Area = new System.Windows.Forms.TextBox();
            this.text_Street = new System.Windows.Forms.TextBox();
            this.btn_Area = new System.Windows.Forms.Button();
            this.lb_Result = new System.Windows.Forms.Label();
            this.btn_Street = new System.Windows.Forms.Button();
            this.gb_Index = new System.Windows.Forms.GroupBox();
            this.gb_Area = new System.Windows.Forms.GroupBox();
            this.gb_Street = new System.Windows.Forms.GroupBox();
            this.gb_House = new System.Windows.Forms.GroupBox();
            this.gb_Result = new System.Windows.Forms.GroupBox();
            this.gb_Index.SuspendLayout();
            this.gb_Area.SuspendLayout();
            this.gb_Street.SuspendLayout();
            this.gb_House.SuspendLayout();
            this.gb_Result.SuspendLayout();
            this.SuspendLayout();
            // 
            // text_Index
            // 
            this.text_Index.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_Index.Location = new System.Drawing.Point(3, 16);
            this.text_Index.Name = "text_Index";
            this.text_Index.Size = new System.Drawing.Size(194, 20);
            this.text_Index.TabIndex = 0;
            this.text_Index.TextChanged += new System.EventHandler(this.Act_TextChanged);
            // 
            // text_FullHouse
            // 
            this.text_FullHouse.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_FullHouse.Location = new System.Drawing.Point(3, 16);
            this.text_FullHouse.Name = "text_FullHouse";
            this.text_FullHouse.Size = new System.Drawing.Size(194, 20);
            this.text_FullHouse.TabIndex = 0;
            this.text_FullHouse.TextChanged += new System.EventHandler(this.Act_TextChanged);
            // 
            // text_Area
            // 
            this.text_Area.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_Area.Location = new System.Drawing.Point(3, 16);
            this.text_Area.Name = "text_Area";
            this.text_Area.Size = new System.Drawing.Size(168, 20);
            this.text_Area.TabIndex = 0;
            this.text_Area.TextChanged += new System.EventHandler(this.Act_TextChanged);
            // 
            // text_Street
            // 
            this.text_Street.Dock = System.Windows.Forms.DockStyle.Fill;
            this.text_Street.Location = new System.Drawing.Point(3, 16);
            this.text_Street.Name = "text_Street";
            this.text_Street.Size = new System.Drawing.Size(170, 20);
            this.text_Street.TabIndex = 0;
            this.text_Street.TextChanged += new System.EventHandler(this.Act_TextChanged);
            // 
            // btn_Area
            // 
            this.btn_Area.AutoSize = true;
            this.btn_Area.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btn_Area.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Area.Location = new System.Drawing.Point(171, 16);
            this.btn_Area.Name = "btn_Area";
            this.btn_Area.Size = new System.Drawing.Size(26, 21);
            this.btn_Area.TabIndex = 1;
            this.btn_Area.Text = "...";
            this.btn_Area.UseVisualStyleBackColor = true;
            this.btn_Area.Click += new System.EventHandler(this.btn_Area_Click);
            // 
            // lb_Result
            // 
            this.lb_Result.AutoSize = true;
            this.lb_Result.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.lb_Result.Location = new System.Drawing.Point(3, 38);
            this.lb_Result.Name = "lb_Result";
            this.lb_Result.Size = new System.Drawing.Size(0, 13);
            this.lb_Result.TabIndex = 0;
            // 
            // btn_Street
            // 
            this.btn_Street.Dock = System.Windows.Forms.DockStyle.Right;
            this.btn_Street.Location = new System.Drawing.Point(173, 16);
            this.btn_Street.Name = "btn_Street";
            this.btn_Street.Size = new System.Drawing.Size(24, 21);
            this.btn_Street.TabIndex = 1;
            this.btn_Street.Text = "...";
            this.btn_Street.UseVisualStyleBackColor = true;
            this.btn_Street.Click += new System.EventHandler(this.btn_Street_Click);
            // 
            // gb_Index
            // 
            this.gb_Index.Controls.Add(this.text_Index);
            this.gb_Index.Location = new System.Drawing.Point(3, 3);
            this.gb_Index.Name = "gb_Index";
            this.gb_Index.Size = new System.Drawing.Size(200, 40);
            this.gb_Index.TabIndex = 0;
            this.gb_Index.TabStop = false;
            this.gb_Index.Text = "Почтовый индекс :";
            // 
            // gb_Area
            // 
            this.gb_Area.Controls.Add(this.text_Area);
            this.gb_Area.Controls.Add(this.btn_Area);
            this.gb_Area.Location = new System.Drawing.Point(209, 3);
            this.gb_Area.Name = "gb_Area";
            this.gb_Area.Size = new System.Drawing.Size(200, 40);
            this.gb_Area.TabIndex = 1;
            this.gb_Area.TabStop = false;
            this.gb_Area.Text = "Населенный пункт :";
            // 
            // gb_Street
            // 
            this.gb_Street.Controls.Add(this.text_Street);
            this.gb_Street.Controls.Add(this.btn_Street);
            this.gb_Street.Location = new System.Drawing.Point(3, 49);
            this.gb_Street.Name = "gb_Street";
            this.gb_Street.Size = new System.Drawing.Size(200, 40);
            this.gb_Street.TabIndex = 2;
            this.gb_Street.TabStop = false;
            this.gb_Street.Text = "Улица :";
            // 
            // gb_House
            // 
            this.gb_House.Controls.Add(this.text_FullHouse);
            this.gb_House.Location = new System.Drawing.Point(209, 49);
            this.gb_House.Name = "gb_House";
            this.gb_House.Size = new System.Drawing.Size(200, 40);
            this.gb_House.TabIndex = 3;
            this.gb_House.TabStop = false;
            this.gb_House.Text = "Адрес :";
            // 
            // gb_Result
            // 
            this.gb_Result.Controls.Add(this.lb_Result);
            this.gb_Result.Location = new System.Drawing.Point(3, 95);
            this.gb_Result.Name = "gb_Result";
            this.gb_Result.Size = new System.Drawing.Size(406, 76);
            this.gb_Result.TabIndex = 4;
            this.gb_Result.TabStop = false;
            this.gb_Result.Text = "Окончательный результат :";
            // 
            // ControlAddress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.gb_Result);
            this.Controls.Add(this.gb_Street);
            this.Controls.Add(this.gb_House);
            this.Controls.Add(this.gb_Area);
            this.Controls.Add(this.gb_Index);
            this.Name = "ControlAddress";
            this.Size = new System.Drawing.Size(417, 181);
            this.gb_Index.ResumeLayout(false);
            this.gb_Index.PerformLayout();
            this.gb_Area.ResumeLayout(false);
            this.gb_Area.PerformLayout();
            this.gb_Street.ResumeLayout(false);
            this.gb_Street.PerformLayout();
            this.gb_House.ResumeLayout(false);
            this.gb_House.PerformLayout();
            this.gb_Result.ResumeLayout(false);
            this.gb_Result.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private TextBox text_Index;
        private TextBox text_FullHouse;
        private TextBox text_Area;
        private TextBox text_Street;
        private Button btn_Area;
        private Label lb_Result;
        private Button btn_Street;
        private GroupBox gb_Index;
        private GroupBox gb_Area;
        private GroupBox gb_Street;
        private GroupBox gb_House;
        private GroupBox gb_Result;

        #endregion

        #region Access
      /// <summary>
      /// Control returns the user control's own position in its parent; the other ids return group
      /// box positions inside the control, and unknown ids return Int32.MinValue.
      /// </summary>
      public int Get_LocationX(Int32 controlId)
      {
         switch ((ControlId)controlId)
         {
            case ControlId.Area: return gb_Area.Location.X;
            case ControlId.Control: return this.Location.X;
            case ControlId.House: return gb_House.Location.X;
            case ControlId.Index: return gb_Index.Location.X;
            case ControlId.Result: return gb_Result.Location.X;
            case ControlId.Street: return gb_Street.Location.X;
            default: return Int32.MinValue;
         }
      }
      /// <summary>
      /// Same id mapping as Get_LocationX, for the vertical coordinate.
      /// </summary>
      public int Get_LocationY(Int32 controlId)
      {
         switch ((ControlId)controlId)
         {
            case ControlId.Area: return gb_Area.Location.Y;
            case ControlId.Control: return this.Location.Y;
            case ControlId.House: return gb_House.Location.Y;
            case ControlId.Index: return gb_Index.Location.Y;
            case ControlId.Result: return gb_Result.Location.Y;
            case ControlId.Street: return gb_Street.Location.Y;
            default: return Int32.MinValue;
         }
      }

      /// <summary>
      /// An unknown id leaves every position unchanged and reports nothing.
      /// </summary>
      public void Set_Location(Int32 controlId, Int32 x, Int32 y)
      {
         Point location = new Point(x, y);
         switch ((ControlId)controlId)
         {
            case ControlId.Area:
               gb_Area.Location = location;
               break;
            case ControlId.Control:
               this.Location = location;
               break;
            case ControlId.House:
               gb_House.Location = location;
               break;
            case ControlId.Index:
               gb_Index.Location = location;
               break;
            case ControlId.Result:
               gb_Result.Location = location;
               break;
            case ControlId.Street:
               gb_Street.Location = location;
               break;
         }
      }

      /// <summary>
      /// Height by id, with Int32.MinValue for unknown ids, as in the location getters.
      /// </summary>
      public int Get_SizeH(Int32 controlId)
      {
         switch ((ControlId)controlId)
         {
            case ControlId.Area: return gb_Area.Size.Height;
            case ControlId.Control: return this.Size.Height;
            case ControlId.House: return gb_House.Size.Height;
            case ControlId.Index: return gb_Index.Size.Height;
            case ControlId.Result: return gb_Result.Size.Height;
            case ControlId.Street: return gb_Street.Size.Height;
            default: return Int32.MinValue;
         }
      }
      /// <summary>
      /// Width by id, using the same mapping and sentinel.
      /// </summary>
      public int Get_SizeW(Int32 controlId)
      {
         switch ((ControlId)controlId)
         {
            case ControlId.Area: return gb_Area.Size.Width;
            case ControlId.Control: return this.Size.Width;
            case ControlId.House: return gb_House.Size.Width;
            case ControlId.Index: return gb_Index.Size.Width;
            case ControlId.Result: return gb_Result.Size.Width;
            case ControlId.Street: return gb_Street.Size.Width;
            default: return Int32.MinValue;
         }
      }
      /// <summary>
      /// Resizing a group box does not move its neighbours, and an unknown id is ignored.
      /// </summary>
      public void Set_Size(Int32 controlId, Int32 w, Int32 h)
      {
         Size size = new Size(w, h);
         switch ((ControlId)controlId)
         {
            case ControlId.Area:
               gb_Area.Size = size;
               break;
            case ControlId.Control:
               this.Size = size;
               break;
            case ControlId.House:
               gb_House.Size = size;
               break;
            case ControlId.Index:
               gb_Index.Size = size;
               break;
            case ControlId.Result:
               gb_Result.Size = size;
               break;
            case ControlId.Street:
               gb_Street.Size = size;
               break;
         }
      }
      #endregion
    }
}
