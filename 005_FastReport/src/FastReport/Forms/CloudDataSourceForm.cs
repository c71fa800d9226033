/*
 * Shows the data sources of a cloud subscription and turns the one the user picks into a local
 * DataConnectionBase. SetProvider installs the cloud provider, and OnLoad fills the subscription
 * combo box from ProviderManager. The combo's change handler sets ProviderManager.Subscription and
 * reloads the list view through FillListView. A row click stores the row's id in dataSourceId and
 * enables OK. On closing with OK, the FormClosed handler fetches that data source, parses its
 * structure into tableStructure and builds a connection object matching its connection type, so
 * callers read dataConnection and tableStructure after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Cloud.FastReport.Models;
using FastReport.Cloud.FastReport.Models.DataSource;
using FastReport.Data;
using FastReport.Utils;
using Res = FastReport.Utils.Res;

namespace FastReport.Forms
{
    internal class CloudDataSourceForm : BaseDialogForm
    {
        private readonly MyRes localizator = new MyRes("Forms,CloudDataSourceForm");
        /// <summary>
        /// Error texts are read from the list view form's resource section, not from this form's.
        /// </summary>
        private readonly MyRes localizatorError = new MyRes("Forms,ListViewForm");
        #region Fields

        /// <summary>
        /// Id of the clicked row. It is null until a row is clicked and is reset to null whenever
        /// the subscription changes. The FormClosed handler reads it.
        /// </summary>
        internal string dataSourceId;
        /// <summary>
        /// Stays null when the dialog is cancelled or the connection type has no matching class.
        /// </summary>
        internal DataConnectionBase dataConnection;
        private readonly string STATUS_CONNECTED;
        private readonly string STATUS_ERROR;
        private readonly string STATUS_UPDATING;
        private DataSourceVM dataSource;
        private ColumnHeader DSName;
        private ColumnHeader DSConnectionType;
        private ColumnHeader DSStatus;
        private IContainer components;
        private Label SelectSourcesLabel;
        private Label NoConnectionsLabel;
        private ListView listView1;
        private ComboBox subscriptionsCmbx;
        /// <summary>
        /// Null when the chosen data source has no DataStructure.
        /// </summary>
        internal List<XmlItem> tableStructure;

        #endregion

        #region Ctor

        public CloudDataSourceForm()
        {
            // Read before InitializeComponent because FillListView maps each status to one of
            // these texts.
            STATUS_CONNECTED = localizator.Get("StatusConnected");
            STATUS_ERROR = localizator.Get("StatusError");
            STATUS_UPDATING = localizator.Get("StatusUpdating");
            InitializeComponent();
            Localize();
            UpdateDpiDependencies();
        }
        
        

        public override void UpdateDpiDependencies()
        {
            base.UpdateDpiDependencies();
            // Each of the three columns gets a third of the list width minus the scroll bar width.
            // With a 418 px list and a 17 px scroll bar: 418 / 3 = 139 by integer division, then
            // 139 - 17 = 122 px.
            DSName.Width = DSConnectionType.Width = DSStatus.Width = listView1.Width / 3 -
                                                                    SystemInformation.VerticalScrollBarWidth;
        }

        #endregion
        
        private void FillListView()
        {
            // Only the first 50 sources are requested, so any beyond that are not listed.
            var dataSources = DataSourceManager.GetAvailableDataSourcesCommand(new DataSourcesOptions
            {
                SubscriptionId = ProviderManager.Subscription.Id,
                Skip = 0,
                Take = 50
            });
            // An empty result hides the list and shows the "not found" label in its place.
            if (dataSources.Count == 0)
            {
                NoConnectionsLabel.Visible = true;
                listView1.Visible = false;
                return;
            }

            NoConnectionsLabel.Visible = false;
            listView1.Visible = true;
            foreach (DataSourceVM dataSource in dataSources.DataSources)
            {
                ListViewItem lvi = new ListViewItem();
                lvi.Text = dataSource.Name;
                // The Tag carries the id that the click handler copies into dataSourceId.
                lvi.Tag = dataSource.Id;

                // Statuses other than the three handled below leave the column blank.
                string status = "";
                switch (dataSource.Status)
                {
                    case DataSourceStatus.Connected: status = STATUS_CONNECTED;
                        break;
                    case DataSourceStatus.Error: status = STATUS_ERROR;
                        break;
                    case DataSourceStatus.Updating: status = STATUS_UPDATING;
                        break;
                }

                lvi.SubItems.AddRange(new[] {dataSource.ConnectionType.ToString(), status});
                listView1.Items.Add(lvi);
            }
        }
        
        /// <summary>
        /// A WebException shows an error, closes the form and returns false. Other exceptions
        /// propagate to the caller.
        /// </summary>
        internal bool SetProvider()
        {
            try
            {
                ProviderManager.SetProvider(
                    new FRCloudProvider(FastReport.Auth.AuthService.Instance), FilesModeItem.FilesMode);
                return true;
            }
            catch (WebException)
            {
                MessageBox.Show(localizatorError.Get("ErrorMessageBox,ErrorInApiOrServer"),
                    localizatorError.Get("ErrorMessageBox,Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                Close();
            }
            
            return false;
        }
        
        /// <summary>
        /// Items are added by name. The current subscription is then selected by comparing
        /// references, and the loop stops at the first match. If none matches, nothing is selected.
        /// </summary>
        private void FillSubscriptions()
        {
            foreach (SubscriptionVM sub in ProviderManager.Subscriptions)
            {
                subscriptionsCmbx.Items.Add(sub.Name);
            }

            var index = 0;
            foreach (SubscriptionVM sub in ProviderManager.Subscriptions)
            {
                if (sub == ProviderManager.Subscription)
                {
                    subscriptionsCmbx.SelectedIndex = index;
                    return;
                }

                index++;
            }
        }

        internal void OnLoad()
        {
            FillSubscriptions();
        }
        
        /// <summary>
        /// A click that leaves no row selected changes nothing, so an earlier dataSourceId and the
        /// enabled OK button stay as they were.
        /// </summary>
        private void ListView1OnMouseClick(object sender, MouseEventArgs e)
        {
            if (listView1.SelectedItems.Count > 0)
            {
                var item = listView1.SelectedItems[0];
                dataSourceId = item.Tag.ToString();
                btnOk.Enabled = true;
            }
        }

        private void CloudDataSourceForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Only an OK result does any work. On cancel, dataConnection and tableStructure keep
            // their values.
            if (DialogResult == DialogResult.OK)
            {
                // This must happen before GetTablesStructure, which reads the dataSource field.
                dataSource = DataSourceManager.GetDataSourceCommand(dataSourceId);
                tableStructure = GetTablesStructure();
                switch (dataSource.ConnectionType)
                {
                    case DataSourceConnectionType.MSSQL:
                        dataConnection = new MsSqlDataConnection();
                        break;
                    case DataSourceConnectionType.CSV:
                        dataConnection = new CsvDataConnection();
                        break;
                    case DataSourceConnectionType.XML:
                        dataConnection = new XmlDataConnection();
                        break;
                    case DataSourceConnectionType.JSON:
                        dataConnection = new FastReport.Data.JsonConnection.JsonDataSourceConnection();
                        break;
                    // These connection classes are not referenced at compile time. They are looked
                    // up by name, so they resolve only if their assembly is loaded.
                    case DataSourceConnectionType.FirebirdDB:
                        dataConnection =
                            GetInstance("FastReport.Data.FirebirdDataConnection");
                        break;
                    case DataSourceConnectionType.MongoDB:
                        dataConnection =
                            GetInstance("FastReport.Data.MongoDBDataConnection");
                        break;
                    case DataSourceConnectionType.MySQL:
                        dataConnection =
                            GetInstance("FastReport.Data.MySqlDataConnection");
                        break;
                    case DataSourceConnectionType.OracleDB:
                        dataConnection =
                            GetInstance("FastReport.Data.OracleDataConnection");
                        break;
                    case DataSourceConnectionType.Postgres:
                        dataConnection =
                            GetInstance("FastReport.Data.PostgresDataConnection");
                        break;
                }

                // This is reached both for an unhandled connection type and for a class that was
                // not found. tableStructure has already been set at this point.
                if (dataConnection == null)
                {
                    MessageBox.Show(localizator.Get("PluginNotAdded"), localizator.Get("StatusError"));
                    return;
                }

                // The new connection takes the cloud source's string and name, and its CloudId
                // ties it back to the cloud entry.
                dataConnection.ConnectionString = dataSource.ConnectionString;
                dataConnection.Name = dataSource.Name;
                dataConnection.CloudId = dataSourceId;
            }
        }

        private List<XmlItem> GetTablesStructure()
        {
            if (dataSource.DataStructure == null)
            {
                return null;
            }

            // An XML declaration naming UTF-8 is prepended, and the text is encoded as UTF-8 to
            // match it. The result is the child items of the root element.
            MemoryStream stream =
                new MemoryStream(Encoding.UTF8.GetBytes(
                    "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" + dataSource.DataStructure));
            System.Xml.XmlDocument structure = new System.Xml.XmlDocument();
            structure.Load(stream);
            return XmlItem.Read(structure.DocumentElement).Items;
        }

        private static DataConnectionBase GetInstance(string strFullyQualifiedName)
        {
            // Without an assembly name, Type.GetType searches only the calling assembly and the
            // core library. The loop below then checks every loaded assembly and uses the first
            // that defines the name. The cast throws if the type does not derive from
            // DataConnectionBase.
            Type type = Type.GetType(strFullyQualifiedName);
            if (type != null)
            {
                return (DataConnectionBase) Activator.CreateInstance(type);
            }
            else
            {
                foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
                {
                    type = asm.GetType(strFullyQualifiedName);
                    if (type != null)
                    {
                        return (DataConnectionBase) Activator.CreateInstance(type);
                    }
                }
            }

            // type is not found
            return null;
        }

        public override void Localize()
        {
            base.Localize();
            NoConnectionsLabel.Text = localizator.Get("NotFoundSources");
            SelectSourcesLabel.Text = localizator.Get("SelectSources");
            this.Text = localizator.Get("Caption");
            DSConnectionType.Text = localizator.Get("TypeConnection");
            DSStatus.Text = localizator.Get("StatusConnection");
            DSName.Text = localizator.Get("NameConnection");
        }

        /// <summary>
        /// The subscription is matched by its display name, and the first equal name wins. If no
        /// name matches, the current subscription is kept.
        /// </summary>
        private void SubscriptionsCmbxOnSelectedValueChanged(object sender, EventArgs e)
        {
            var curSubscriptionVm = ProviderManager.Subscription;

            var comboBox = sender as ComboBox;
            foreach (var sub in ProviderManager.Subscriptions)
            {
                if (sub.Name == comboBox.Text)
                {
                    ProviderManager.Subscription = sub;
                    break;
                }
            }

            listView1.Items.Clear();
            // Clearing the list invalidates any earlier pick, so the id is dropped and OK is
            // disabled until another row is clicked.
            dataSourceId = null;
            btnOk.Enabled = false;
            try
            {
                FillListView();
            }
            catch (WebException webExc)
            {
                // On 402 Payment Required, the previous subscription is restored in
                // ProviderManager and in the combo box, and its sources are reloaded. Any other
                // WebException is swallowed, which leaves the list empty.
                if ((webExc.Response as HttpWebResponse)?.StatusCode == System.Net.HttpStatusCode.PaymentRequired)
                {
                    //payment error
                    MessageBox.Show(Res.Get("Forms,ListViewForm,ErrorMessageBox,ErrorInSubscriptions402"),
                        Res.Get("Designer,ListViewForm,ErrorMessageBox,CaptionSubscriptions402"),MessageBoxButtons.OK, 
                        MessageBoxIcon.Error);
                    ProviderManager.Subscription = curSubscriptionVm;
                    subscriptionsCmbx.Text = curSubscriptionVm.Name;
                    FillListView();
                }
            }
        }

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer container is disposed here; the base form handles the rest.
            if( disposing && (components != null) )
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Lays out the controls and wires the three event handlers. OK starts disabled, so the
        /// dialog cannot be confirmed before a row is clicked.
        /// </summary>
        private void InitializeComponent()
        {
            this.SelectSourcesLabel = new System.Windows.Forms.Label();
            this.NoConnectionsLabel = new System.Windows.Forms.Label();
            this.listView1 = new System.Windows.Forms.ListView();
            this.DSName = new System.Windows.Forms.ColumnHeader();
            this.DSConnectionType = new System.Windows.Forms.ColumnHeader();
            this.DSStatus = new System.Windows.Forms.ColumnHeader();
            this.subscriptionsCmbx = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            this.btnOk.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Right)
                                                                       | System.Windows.Forms.AnchorStyles.Bottom));
            this.btnOk.Enabled = false;
            this.btnOk.Location = new System.Drawing.Point(274, 283);
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Right)
                                                                           | System.Windows.Forms.AnchorStyles.Bottom));
            this.btnCancel.Location = new System.Drawing.Point(355, 283);
            // 
            // SelectSourcesLabel
            // 
            this.SelectSourcesLabel.AutoSize = true;
            this.SelectSourcesLabel.Location = new System.Drawing.Point(12, 9);
            this.SelectSourcesLabel.Name = "SelectSourcesLabel";
            this.SelectSourcesLabel.Size = new System.Drawing.Size(226, 13);
            this.SelectSourcesLabel.TabIndex = 1;
            this.SelectSourcesLabel.Text = "Select data source for your report from Cloud";
            // 
            // NoConnectionsLabel
            // 
            this.NoConnectionsLabel.AutoSize = true;
            this.NoConnectionsLabel.Location = new System.Drawing.Point(20, 55);
            this.NoConnectionsLabel.Name = "NoConnectionsLabel";
            this.NoConnectionsLabel.Size = new System.Drawing.Size(156, 13);
            this.NoConnectionsLabel.TabIndex = 3;
            this.NoConnectionsLabel.Text = "No available data source found";
            this.NoConnectionsLabel.Visible = false;
            // 
            // listView1
            // 
            this.listView1.Columns.AddRange(new[]
                {this.DSName, this.DSConnectionType, this.DSStatus});
            this.listView1.FullRowSelect = true;
            this.listView1.HideSelection = false;
            this.listView1.Location = new System.Drawing.Point(12, 34);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(418, 237);
            this.listView1.TabIndex = 2;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            this.listView1.MouseClick += ListView1OnMouseClick;
            // 
            // DSName
            // 
            this.DSName.Text = "Name";
            this.DSName.Width = 128;
            // 
            // DSConnectionType
            // 
            this.DSConnectionType.Text = "Type";
            this.DSConnectionType.Width = 90;
            // 
            // DSStatus
            // 
            this.DSStatus.Text = "Status";
            this.DSStatus.Width = 90;
            // 
            // subscriptionsCmbx
            // 
            this.subscriptionsCmbx.Anchor = ((System.Windows.Forms.AnchorStyles) ((System.Windows.Forms.AnchorStyles.Bottom)
                                                                                  | System.Windows.Forms.AnchorStyles.Left));
            this.subscriptionsCmbx.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.subscriptionsCmbx.Location = new System.Drawing.Point(12, 283);
            this.subscriptionsCmbx.Name = "subscriptionsCmbx";
            this.subscriptionsCmbx.Size = new System.Drawing.Size(175, 21);
            this.subscriptionsCmbx.TabIndex = 4;
            this.subscriptionsCmbx.SelectedValueChanged += SubscriptionsCmbxOnSelectedValueChanged;
            // 
            // CloudDataSourceForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(442, 316);
            this.Controls.Add(this.listView1);
            this.Controls.Add(this.SelectSourcesLabel);
            this.Controls.Add(this.NoConnectionsLabel);
            this.Controls.Add(this.subscriptionsCmbx);
            this.Name = "CloudDataSourceForm";
            this.Text = "Form1";
            this.FormClosed += CloudDataSourceForm_FormClosed;
            this.Controls.SetChildIndex(this.subscriptionsCmbx, 0);
            this.Controls.SetChildIndex(this.NoConnectionsLabel, 0);
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.SelectSourcesLabel, 0);
            this.Controls.SetChildIndex(this.listView1, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
