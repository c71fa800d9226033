/*
 * A two-page wizard dialog lets the user pick or create a data connection for a report, then
 * choose which of its tables and columns to enable. The nested ConnectionList holds candidate
 * connections, loaded either from designer settings or from a config XML section. Assigning
 * Connection moves that connection to the front of the list, registers it in the report dictionary
 * and refills the combo box. Opening the second page rebuilds a checkable table tree, and column
 * nodes are loaded lazily. On close, Done copies the check states onto the tables and columns and,
 * after OK, writes the list back to config; it then disposes the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Utils;
using Utils = FastReport.Utils;
using App.Data.Connections;
using DrawUtils = TextMeasurement.TextMetrics;

namespace DataConnectionEditor
{
  internal class ConnectionEditorForm : PanelWizardBase
  {
    /// <summary>
    /// Report whose Dictionary.Connections receives the current connection; the Connection setter
    /// adds and removes entries there.
    /// </summary>
    private Report report;
    /// <summary>
    /// Candidate connections shown in the combo box; the form owns them and Done disposes every one
    /// still in the list.
    /// </summary>
    private ConnectionList connections;
    private DataConnectionBase connection;
    /// <summary>
    /// Re-entrancy guard, set while the form fills the combo box or tree itself, so
    /// SelectedIndexChanged and AfterCheck ignore events caused by those programmatic changes.
    /// </summary>
    private bool updating;
    private bool connectionLocked;
    private IContainer components;
    private TextBox tbConnName;
    private Label lblConnName;
    private Label lblSelectConnection;
    private Button btnNewConnection;
    private TextBox tbConnString;
    private Label lblConnectionCaption;
    private Button btnShowConnString;
    private ComboBox cbxConnections;
    private Label lblTablesCaption;
    private TreeView tvTables;
    private LabelLine llConnString;
    private Button btnEditConnection;
    private Label lblWait;
    private Button btnAddTable;
    private Panel pnConnection;
    private Panel pnTables;
    private CheckBox cbSelectAll;

    /// <summary>
    /// The old connection is taken out of the dictionary and cleared before the new one is stored.
    /// The new one goes to the front of the list, so PopulateConnections, which selects index 0,
    /// shows it as selected; its updating guard stops that selection from re-entering this setter.
    /// </summary>
    public DataConnectionBase Connection
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return connection; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (value != connection)
        {
          if (connection != null)
          {
            report.Dictionary.Connections.Remove(connection);
            connection.Clear();
          }

          connection = value;

          if (value != null)
          {
            connections.MoveToFront(connection);
            report.Dictionary.Connections.Add(connection);
            PopulateConnections();
          }
        }

        // This sits outside the change check, so re-assigning the same object still refreshes the
        // connection string box.
        if (value != null)
          tbConnString.Text = value.ConnectionString;

        // Edit and Next are enabled only while a connection exists, so the tables page is never
        // reached with a null Connection through the Next button.
        UpdateControls();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool IsConnectionLocked()
    {
      return connectionLocked;
    }

    /// <summary>
    /// Requires Connection to be non-null when locking, since its Name is read. Passing false only
    /// clears the flag and leaves the controls as they are.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void SetConnectionLocked(bool value)
    {
      connectionLocked = value;
      if (value)
      {
        cbxConnections.Enabled = false;
        btnNewConnection.Enabled = false;
        tbConnName.Text = Connection.Name;
      }
    }

    /// <summary>
    /// Every switch to page 1 rebuilds the tree from scratch, so the check marks are rebuilt each
    /// time the tables page is entered.
    /// </summary>
    public override int VisiblePanelIndex
    {
      [MethodImpl(MethodImplOptions.NoInlining)] get { return base.VisiblePanelIndex; }
      [MethodImpl(MethodImplOptions.NoInlining)]set
      {
        base.VisiblePanelIndex = value;
        if (value == 1)
          PopulateTables();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private bool HasApplicationConnection()
    {
      return Utils.Config.DesignerSettings.ApplicationConnection != null;
    }

    /// <summary>
    /// The combo box is owner-drawn, so items show GetConnectionId text rather than ToString. An
    /// exception while drawing an item is swallowed and leaves that row showing only its
    /// background.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxConnections_DrawItem(object sender, DrawItemEventArgs e)
    {
      e.DrawBackground();
      if (e.Index >= 0)
      {
        try
        {
          DataConnectionBase c = cbxConnections.Items[e.Index] as DataConnectionBase;
          TextRenderer.DrawText(e.Graphics, c.GetConnectionId(), e.Font, e.Bounds.Location, e.ForeColor);
        }
        catch
        {
        }
      }
    }

    /// <summary>
    /// Toggles the read-only connection string box and swaps the button image between two resource
    /// images.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnShowConnString_Click(object sender, EventArgs e)
    {
      if (!tbConnString.Visible)
      {
        btnShowConnString.Image = Res.GetImage(184);
        tbConnString.Visible = true;
      }
      else
      {
        btnShowConnString.Image = Res.GetImage(183);
        tbConnString.Visible = false;
      }
    }

    /// <summary>
    /// Clearing and refilling the items would raise SelectedIndexChanged; updating is held true so
    /// the handler returns early.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PopulateConnections()
    {
      updating = true;
      cbxConnections.Items.Clear();
      cbxConnections.Items.AddRange(connections.ToArray());
      if (cbxConnections.Items.Count > 0)
        cbxConnections.SelectedIndex = 0;
      updating = false;
    }

    /// <summary>
    /// Skips events raised while the form is itself updating; otherwise assigning Connection here
    /// would recurse through PopulateConnections.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbxConnections_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (updating)
        return;
      updating = true;
      Connection = cbxConnections.SelectedItem as DataConnectionBase;
      updating = false;
    }

    /// <summary>
    /// Only an OK result replaces the current connection; a cancelled dialog leaves it unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnNewConnection_Click(object sender, EventArgs e)
    {
      using (ConnectionDialog f = new ConnectionDialog())
      {
        if (f.ShowDialog() == DialogResult.OK)
          Connection = f.Connection;
      }
    }

    /// <summary>
    /// The dialog starts from the current connection in edit mode; its result goes back through the
    /// setter, which refreshes the list and the connection string box.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnEditConnection_Click(object sender, EventArgs e)
    {
      using (ConnectionDialog f = new ConnectionDialog())
      {
        f.Connection = Connection;
        f.SetEditMode(true);
        if (f.ShowDialog() == DialogResult.OK)
          Connection = f.Connection;
      }
    }

    /// <summary>
    /// The schema is loaded only while the table has no columns, so expanding the node again does
    /// not reload it. The finally block rebuilds the child nodes even if InitSchema throws, so a
    /// failed table ends up with whatever columns it has, possibly none.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitTableNode(TreeNode node)
    {
      TableDataSource table = node.Tag as TableDataSource;
      if (table != null && table.Columns.Count == 0)
      {
        try
        {
          table.InitSchema();
        }
        catch (Exception e)
        {
          FRMessageBox.Error(e.Message);
        }
        finally
        {
          node.Nodes.Clear();
          TreeNodeBuilder.AddColumns(node.Nodes, table.Columns, false, true);
        }
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void tvTables_BeforeExpand(object sender, TreeViewCancelEventArgs e)
    {
      InitTableNode(e.Node);
    }

    /// <summary>
    /// Ignored during PopulateTables, so building the tree does not trigger a schema load for every
    /// node that starts checked.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void tvTables_AfterCheck(object sender, TreeViewEventArgs e)
    {
      if (updating)
        return;
      InitTableNode(e.Node);
    }

    /// <summary>
    /// The new table is attached to the connection before the wizard runs. A cancelled wizard
    /// disposes it, and only OK rebuilds the tree to show it. Name and alias are made unique
    /// against the report dictionary.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void btnAddTable_Click(object sender, EventArgs e)
    {
      TableDataSource table = new TableDataSource();
      table.Name = report.Dictionary.CreateUniqueName(StringLiterals.StringTable.GetString(159626));
      table.Alias = report.Dictionary.CreateUniqueAlias(table.Alias);
      Connection.Tables.Add(table);
      using (TableWizardForm form = new TableWizardForm(table))
      {
        if (!(form.ShowDialog() == DialogResult.OK)) table.Dispose();
        else PopulateTables();
      }
    }

    /// <summary>
    /// The wait label is centred vertically over the tree at a height of 32. For a tree at Top 42
    /// with Height 250, its top is 42 + 125 - 32 = 135. Refresh paints it before the blocking
    /// CreateAllTables call.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void PopulateTables()
    {
      updating = true;
      tvTables.BeginUpdate();
      tvTables.Nodes.Clear();
      tvTables.Sorted = false;
      lblWait.Location = new Point(tvTables.Left + 1, tvTables.Top + tvTables.Height / 2 - 16 * 2);
      lblWait.Size = new Size(tvTables.Width - 2, 16 * 2);
      lblWait.Visible = true;
      lblWait.Refresh();
      // Add Table is enabled after this step only for SQL-based connections.
      try
      {
        // A failure to read the table list is shown to the user and the tree shows only tables
        // that already exist.
        connection.CreateAllTables(false);
      }
      catch (Exception e)
      {
        FRMessageBox.Error(e.Message);
      }

      lblWait.Visible = false;
      btnAddTable.Enabled = Connection.IsSqlBased;
      TreeNodeBuilder.CreateConnectionTables(report.Dictionary, Connection, tvTables.Nodes);
      tvTables.EndUpdate();
      updating = false;
    }

    /// <summary>
    /// Checks or unchecks top-level table nodes only. Each change raises AfterCheck with updating
    /// false, so every table's schema gets loaded.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void cbSelectAll_CheckedChanged(object sender, EventArgs e)
    {
      foreach (TreeNode n in tvTables.Nodes)
      {
        n.Checked = cbSelectAll.Checked;
      }
    }

    /// <summary>
    /// Stretches the connection string box down to 12 pixels above the panel bottom. With a panel
    /// height of 340 and Top 226, the height becomes 102.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ConnectionEditorForm_Shown(object sender, EventArgs e)
    {
      tbConnString.Height = pnConnection.Height - tbConnString.Top - 12;
    }

    /// <summary>
    /// Done runs before the form state is saved and reads DialogResult, which is already final at
    /// FormClosed.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ConnectionEditorForm_FormClosed(object sender, FormClosedEventArgs e)
    {
      Done();
      Utils.Config.SaveFormState(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void UpdateControls()
    {
      bool flag = Connection != null;
      btnEditConnection.Enabled = flag;
      btnNext.Enabled = flag;
    }

    /// <summary>
    /// The designer settings list is preferred. Otherwise the XML section is read and at once
    /// rewritten through Serialize, which keeps only the first connection for each connection id
    /// and omits entries that failed to load. The first remaining connection becomes current.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void LoadConnections()
    {
      if (Utils.Config.DesignerSettings.GetConnections().Count > 0)
      {
        connections.LoadFromConnectionInfos(Utils.Config.DesignerSettings.GetConnections());
      }
      else
      {
        XmlItem item = Utils.Config.Root.FindItem(StringLiterals.StringTable.GetString(111028)).FindItem(StringLiterals.StringTable.GetString(159640));
        using (FRReader reader = new FRReader(null, item))
        {
          reader.Read(connections);
        }

        using (FRWriter writer = new FRWriter(item))
        {
          item.Clear();
          writer.Write(connections);
        }
      }

      if (connections.Count > 0)
        Connection = connections[0];
    }

    /// <summary>
    /// With an application connection, the order matters. Connection must exist before
    /// SetConnectionLocked reads its Name, and the connection string must be set before
    /// VisiblePanelIndex = 1 triggers PopulateTables. Navigation is hidden, so the tables page is
    /// the only page.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Init()
    {
      picIcon.Image = Utils.ResourceLoader.GetBitmap(StringLiterals.StringTable.GetString(159674));
      btnShowConnString.Image = Res.GetImage(183);
      tvTables.ImageList = Res.GetImages();
      if (HasApplicationConnection())
      {
        if (report.Dictionary.Connections.Count == 0)
        {
          Connection = Activator.CreateInstance(Utils.Config.DesignerSettings.GetApplicationConnectionType()) as DataConnectionBase;
          Connection.Name = report.Dictionary.CreateUniqueName(StringLiterals.StringTable.GetString(158882));
        }
        else Connection = report.Dictionary.Connections[0];

        Connection.ConnectionString = Utils.Config.DesignerSettings.ApplicationConnection.ConnectionString;
        SetConnectionLocked(true);
        VisiblePanelIndex = 1;
        btnPrevious.Visible = false;
        btnNext.Visible = false;
      }
      else
      {
        VisiblePanelIndex = 0;
        tbConnName.Text = report.Dictionary.CreateUniqueName(StringLiterals.StringTable.GetString(158882));
        LoadConnections();
      }

      UpdateControls();
    }

    /// <summary>
    /// After OK, a table or column is enabled only if its node is checked, and columns are read
    /// only from nodes already built. The list, including the chosen connection at its front, is
    /// written to config. The chosen connection is removed from the list before Dispose runs, so it
    /// survives; after cancel on an unlocked form it is disposed with the rest.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void Done()
    {
      if (DialogResult == DialogResult.OK)
      {
        Connection.Name = tbConnName.Text;
        foreach (TreeNode n in tvTables.Nodes)
        {
          TableDataSource t = n.Tag as TableDataSource;
          if (t != null)
          {
            t.Enabled = n.Checked;
            foreach (TreeNode n1 in n.Nodes)
            {
              Column c = n1.Tag as Column;
              if (c != null)
                c.Enabled = n1.Checked;
            }
          }
        }

        Connection.CreateRelations();
        XmlItem item = Utils.Config.Root.FindItem(StringLiterals.StringTable.GetString(111028)).FindItem(StringLiterals.StringTable.GetString(159640));
        using (FRWriter writer = new FRWriter(item))
        {
          item.Clear();
          writer.Write(connections);
        }
      }

      // Runs whether or not the dialog was accepted, blanking the connection string that Init
      // copied from the application connection.
      if (HasApplicationConnection())
      {
        Connection.ConnectionString = "";
      }

      if (DialogResult == DialogResult.OK || IsConnectionLocked()) connections.Remove(Connection);
      connections.Dispose();
    }

    /// <summary>
    /// Every caption comes from a single resource section. The empty key supplies the window title.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override void Localize()
    {
      base.Localize();
      MyRes res = new MyRes(StringLiterals.StringTable.GetString(159706));
      this.Text = res.Get("");
      pnConnection.Text = res.Get(StringLiterals.StringTable.GetString(88890));
      pnTables.Text = res.Get(StringLiterals.StringTable.GetString(159742));
      lblConnectionCaption.Text = res.Get(StringLiterals.StringTable.GetString(159756));
      lblSelectConnection.Text = res.Get(StringLiterals.StringTable.GetString(88672));
      btnNewConnection.Text = res.Get(StringLiterals.StringTable.GetString(159778));
      btnEditConnection.Text = res.Get(StringLiterals.StringTable.GetString(159808));
      lblConnName.Text = res.Get(StringLiterals.StringTable.GetString(159840));
      llConnString.Text = res.Get(StringLiterals.StringTable.GetString(159872));
      lblTablesCaption.Text = res.Get(StringLiterals.StringTable.GetString(159908));
      lblWait.Text = res.Get(StringLiterals.StringTable.GetString(159934));
      btnAddTable.Text = res.Get(StringLiterals.StringTable.GetString(159946));
      cbSelectAll.Text = res.Get(StringLiterals.StringTable.GetString(159966));
    }

    /// <summary>
    /// InitializeComponent must run before Localize and Init because both touch controls, and
    /// connections must exist before Init fills it. In right-to-left mode each control's Left is
    /// mirrored as ClientSize.Width - Left - Width; for the New Connection button at 308 with width
    /// 144 in a width of 463, that gives 11.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ConnectionEditorForm(Report report)
    {
      components = null;
      this.report = report;
      connections = new ConnectionList();
      InitializeComponent();
      Localize();
      Init();
      Utils.Config.RestoreFormState(this);
      lblConnectionCaption.Font = new Font(DrawUtils.DefaultFont, FontStyle.Bold);
      lblTablesCaption.Font = lblConnectionCaption.Font;
      if (Utils.Config.RightToLeft)
      {
        this.RightToLeft = RightToLeft.Yes;
        lblCaption.Left = ClientSize.Width - lblCaption.Left - lblCaption.Width;
        lblCaption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        picIcon.Left = ClientSize.Width - picIcon.Left - picIcon.Width;
        picIcon.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        lblSelectConnection.Left = ClientSize.Width - lblSelectConnection.Left - lblSelectConnection.Width;
        lblSelectConnection.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cbxConnections.Left = ClientSize.Width - cbxConnections.Left - cbxConnections.Width;
        cbxConnections.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnNewConnection.Left = ClientSize.Width - btnNewConnection.Left - btnNewConnection.Width;
        lblConnName.Left = ClientSize.Width - lblConnName.Left - lblConnName.Width;
        lblConnName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        tbConnName.Left = ClientSize.Width - tbConnName.Left - tbConnName.Width;
        tbConnName.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        btnEditConnection.Left = ClientSize.Width - btnEditConnection.Left - btnEditConnection.Width;
        btnPrevious.Left = ClientSize.Width - btnPrevious.Left - btnPrevious.Width;
        btnNext.Left = ClientSize.Width - btnNext.Left - btnNext.Width;
        btnFinish.Left = ClientSize.Width - btnFinish.Left - btnFinish.Width;
        lblStep.Left = ClientSize.Width - lblStep.Left - lblStep.Width;
        lblTablesCaption.Left = ClientSize.Width - lblTablesCaption.Left - lblTablesCaption.Width;
        lblTablesCaption.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        cbSelectAll.Left = ClientSize.Width - cbSelectAll.Left - cbSelectAll.Width;
        cbSelectAll.Anchor = AnchorStyles.Top | AnchorStyles.Right;
        tvTables.RightToLeftLayout = true;
        btnAddTable.Left = ClientSize.Width - btnAddTable.Left - btnAddTable.Width;
        btnOk.Left = ClientSize.Width - btnOk.Left - btnOk.Width;
        btnCancel.Left = ClientSize.Width - btnCancel.Left - btnCancel.Width;
      }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void InitializeComponent()
    {
      this.btnEditConnection = new System.Windows.Forms.Button();
      this.llConnString = new FastReport.Controls.LabelLine();
      this.tbConnName = new System.Windows.Forms.TextBox();
      this.lblConnName = new System.Windows.Forms.Label();
      this.lblSelectConnection = new System.Windows.Forms.Label();
      this.btnNewConnection = new System.Windows.Forms.Button();
      this.tbConnString = new System.Windows.Forms.TextBox();
      this.lblConnectionCaption = new System.Windows.Forms.Label();
      this.btnShowConnString = new System.Windows.Forms.Button();
      this.cbxConnections = new System.Windows.Forms.ComboBox();
      this.cbSelectAll = new System.Windows.Forms.CheckBox();
      this.btnAddTable = new System.Windows.Forms.Button();
      this.lblWait = new System.Windows.Forms.Label();
      this.lblTablesCaption = new System.Windows.Forms.Label();
      this.tvTables = new System.Windows.Forms.TreeView();
      this.pnConnection = new System.Windows.Forms.Panel();
      this.pnTables = new System.Windows.Forms.Panel();
      this.pnTop.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).BeginInit();
      this.pnBottom.SuspendLayout();
      this.pnPages.SuspendLayout();
      this.pnConnection.SuspendLayout();
      this.pnTables.SuspendLayout();
      this.SuspendLayout();
      // 
      // pnPages
      // 
      this.pnPages.Controls.Add(this.pnConnection);
      this.pnPages.Controls.Add(this.pnTables);
      // 
      // btnEditConnection
      // 
      this.btnEditConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnEditConnection.Location = new System.Drawing.Point(308, 153);
      this.btnEditConnection.Name = StringLiterals.StringTable.GetString(159986);
      this.btnEditConnection.Size = new System.Drawing.Size(144, 23);
      this.btnEditConnection.TabIndex = 10;
      this.btnEditConnection.Text = StringLiterals.StringTable.GetString(160024);
      this.btnEditConnection.UseVisualStyleBackColor = true;
      this.btnEditConnection.Click += new System.EventHandler(this.btnEditConnection_Click);
      // 
      // llConnString
      // 
      this.llConnString.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.llConnString.Location = new System.Drawing.Point(32, 202);
      this.llConnString.Name = StringLiterals.StringTable.GetString(160064);
      this.llConnString.Size = new System.Drawing.Size(420, 14);
      this.llConnString.TabIndex = 9;
      this.llConnString.Text = StringLiterals.StringTable.GetString(160094);
      // 
      // tbConnName
      // 
      this.tbConnName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbConnName.Location = new System.Drawing.Point(12, 154);
      this.tbConnName.Name = StringLiterals.StringTable.GetString(160132);
      this.tbConnName.Size = new System.Drawing.Size(288, 20);
      this.tbConnName.TabIndex = 8;
      this.tbConnName.Text = StringLiterals.StringTable.GetString(160156);
      // 
      // lblConnName
      // 
      this.lblConnName.AutoSize = true;
      this.lblConnName.Location = new System.Drawing.Point(12, 134);
      this.lblConnName.Name = StringLiterals.StringTable.GetString(160182);
      this.lblConnName.Size = new System.Drawing.Size(140, 13);
      this.lblConnName.TabIndex = 7;
      this.lblConnName.Text = StringLiterals.StringTable.GetString(160208);
      // 
      // lblSelectConnection
      // 
      this.lblSelectConnection.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblSelectConnection.Location = new System.Drawing.Point(12, 54);
      this.lblSelectConnection.Name = StringLiterals.StringTable.GetString(88904);
      this.lblSelectConnection.Size = new System.Drawing.Size(436, 32);
      this.lblSelectConnection.TabIndex = 6;
      this.lblSelectConnection.Text = StringLiterals.StringTable.GetString(160264);
      // 
      // btnNewConnection
      // 
      this.btnNewConnection.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.btnNewConnection.Location = new System.Drawing.Point(308, 89);
      this.btnNewConnection.Name = StringLiterals.StringTable.GetString(160476);
      this.btnNewConnection.Size = new System.Drawing.Size(144, 23);
      this.btnNewConnection.TabIndex = 5;
      this.btnNewConnection.Text = StringLiterals.StringTable.GetString(160512);
      this.btnNewConnection.UseVisualStyleBackColor = true;
      this.btnNewConnection.Click += new System.EventHandler(this.btnNewConnection_Click);
      // 
      // tbConnString
      // 
      this.tbConnString.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tbConnString.Location = new System.Drawing.Point(12, 226);
      this.tbConnString.Multiline = true;
      this.tbConnString.Name = StringLiterals.StringTable.GetString(160550);
      this.tbConnString.ReadOnly = true;
      this.tbConnString.Size = new System.Drawing.Size(440, 102);
      this.tbConnString.TabIndex = 4;
      this.tbConnString.Visible = false;
      // 
      // lblConnectionCaption
      // 
      this.lblConnectionCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.lblConnectionCaption.Font = new System.Drawing.Font(StringLiterals.StringTable.GetString(56520), 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lblConnectionCaption.Location = new System.Drawing.Point(12, 14);
      this.lblConnectionCaption.Name = StringLiterals.StringTable.GetString(160578);
      this.lblConnectionCaption.Size = new System.Drawing.Size(436, 28);
      this.lblConnectionCaption.TabIndex = 3;
      this.lblConnectionCaption.Text = StringLiterals.StringTable.GetString(160606);
      // 
      // btnShowConnString
      // 
      this.btnShowConnString.Font = new System.Drawing.Font(StringLiterals.StringTable.GetString(56520), 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.btnShowConnString.Location = new System.Drawing.Point(12, 202);
      this.btnShowConnString.Name = StringLiterals.StringTable.GetString(160754);
      this.btnShowConnString.Size = new System.Drawing.Size(15, 15);
      this.btnShowConnString.TabIndex = 2;
      this.btnShowConnString.UseCompatibleTextRendering = true;
      this.btnShowConnString.UseVisualStyleBackColor = true;
      this.btnShowConnString.Click += new System.EventHandler(this.btnShowConnString_Click);
      // 
      // cbxConnections
      // 
      this.cbxConnections.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.cbxConnections.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
      this.cbxConnections.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbxConnections.FormattingEnabled = true;
      this.cbxConnections.Location = new System.Drawing.Point(12, 90);
      this.cbxConnections.Name = StringLiterals.StringTable.GetString(158708);
      this.cbxConnections.Size = new System.Drawing.Size(288, 21);
      this.cbxConnections.TabIndex = 0;
      this.cbxConnections.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.cbxConnections_DrawItem);
      this.cbxConnections.SelectedIndexChanged += new System.EventHandler(this.cbxConnections_SelectedIndexChanged);
      // 
      // btnAddTable
      // 
      this.btnAddTable.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnAddTable.AutoSize = true;
      this.btnAddTable.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.btnAddTable.Location = new System.Drawing.Point(351, 304);
      this.btnAddTable.Name = StringLiterals.StringTable.GetString(160784);
      this.btnAddTable.Size = new System.Drawing.Size(101, 23);
      this.btnAddTable.TabIndex = 3;
      this.btnAddTable.Text = StringLiterals.StringTable.GetString(160810);
      this.btnAddTable.UseVisualStyleBackColor = true;
      this.btnAddTable.Click += new System.EventHandler(this.btnAddTable_Click);
      // 
      // lblWait
      // 
      this.lblWait.BackColor = System.Drawing.SystemColors.Window;
      this.lblWait.Location = new System.Drawing.Point(348, 14);
      this.lblWait.Name = StringLiterals.StringTable.GetString(160846);
      this.lblWait.Size = new System.Drawing.Size(100, 23);
      this.lblWait.TabIndex = 2;
      this.lblWait.Text = StringLiterals.StringTable.GetString(159934);
      this.lblWait.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblTablesCaption
      // 
      this.lblTablesCaption.AutoSize = true;
      this.lblTablesCaption.Font = new System.Drawing.Font(StringLiterals.StringTable.GetString(56520), 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
      this.lblTablesCaption.Location = new System.Drawing.Point(12, 14);
      this.lblTablesCaption.Name = StringLiterals.StringTable.GetString(160864);
      this.lblTablesCaption.Size = new System.Drawing.Size(221, 13);
      this.lblTablesCaption.TabIndex = 1;
      this.lblTablesCaption.Text = StringLiterals.StringTable.GetString(160896);
      // 
      // tvTables
      // 
      this.tvTables.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
      this.tvTables.CheckBoxes = true;
      this.tvTables.Location = new System.Drawing.Point(12, 42);
      this.tvTables.Name = StringLiterals.StringTable.GetString(160974);
      this.tvTables.ShowLines = false;
      this.tvTables.Size = new System.Drawing.Size(440, 250);
      this.tvTables.TabIndex = 0;
      this.tvTables.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.tvTables_AfterCheck);
      this.tvTables.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvTables_BeforeExpand);
      // 
      // pnConnection
      // 
      this.pnConnection.Controls.Add(this.btnEditConnection);
      this.pnConnection.Controls.Add(this.lblConnectionCaption);
      this.pnConnection.Controls.Add(this.llConnString);
      this.pnConnection.Controls.Add(this.cbxConnections);
      this.pnConnection.Controls.Add(this.tbConnName);
      this.pnConnection.Controls.Add(this.btnShowConnString);
      this.pnConnection.Controls.Add(this.lblConnName);
      this.pnConnection.Controls.Add(this.tbConnString);
      this.pnConnection.Controls.Add(this.lblSelectConnection);
      this.pnConnection.Controls.Add(this.btnNewConnection);
      this.pnConnection.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnConnection.Location = new System.Drawing.Point(0, 0);
      this.pnConnection.Name = StringLiterals.StringTable.GetString(160994);
      this.pnConnection.Size = new System.Drawing.Size(463, 340);
      this.pnConnection.TabIndex = 0;
      // 
      // pnTables
      // 
      this.pnTables.Controls.Add(this.lblWait);
      this.pnTables.Controls.Add(this.btnAddTable);
      this.pnTables.Controls.Add(this.tvTables);
      this.pnTables.Controls.Add(this.lblTablesCaption);
      this.pnTables.Controls.Add(this.cbSelectAll);
      this.pnTables.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pnTables.Location = new System.Drawing.Point(0, 0);
      this.pnTables.Name = StringLiterals.StringTable.GetString(161018);
      this.pnTables.Size = new System.Drawing.Size(463, 340);
      this.pnTables.TabIndex = 1;
      // 
      // cbSelectAll
      // 
      this.cbSelectAll.AutoSize = true;
      this.cbSelectAll.Location = new System.Drawing.Point(12, 298);
      this.cbSelectAll.Name = StringLiterals.StringTable.GetString(161038);
      this.cbSelectAll.Size = new System.Drawing.Size(68, 17);
      this.cbSelectAll.TabIndex = 4;
      this.cbSelectAll.Text = StringLiterals.StringTable.GetString(161064);
      this.cbSelectAll.UseVisualStyleBackColor = true;
      this.cbSelectAll.CheckedChanged += new System.EventHandler(this.cbSelectAll_CheckedChanged);
      // 
      // ConnectionEditorForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.ClientSize = new System.Drawing.Size(463, 453);
      this.Name = StringLiterals.StringTable.GetString(161086);
      this.Text = StringLiterals.StringTable.GetString(161118);
      this.Shown += new System.EventHandler(this.ConnectionEditorForm_Shown);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ConnectionEditorForm_FormClosed);
      this.pnTop.ResumeLayout(false);
      this.pnTop.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.picIcon)).EndInit();
      this.pnBottom.ResumeLayout(false);
      this.pnPages.ResumeLayout(false);
      this.pnConnection.ResumeLayout(false);
      this.pnConnection.PerformLayout();
      this.pnTables.ResumeLayout(false);
      this.pnTables.PerformLayout();
      this.ResumeLayout(false);

    }

    /// <summary>
    /// Ordered list of connections that can be written to and read from config. MoveToFront keeps
    /// the current connection first.
    /// </summary>
    private class ConnectionList : IDisposable, IFRSerializable
    {
      private List<DataConnectionBase> list;

      public DataConnectionBase this[int index]
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get { return list[index]; }
      }

      public int Count
      {
        [MethodImpl(MethodImplOptions.NoInlining)] get { return list.Count; }
      }

      /// <summary>
      /// SaveChildren is false, so tables are not written. A connection is skipped when its id was
      /// already written, so the earliest one wins; with MoveToFront that is the current
      /// connection.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Serialize(FRWriter writer)
      {
        List<string> items1 = new List<string>();
        writer.ItemName = StringLiterals.StringTable.GetString(159640);
        foreach (DataConnectionBase i in list)
        {
          if (items1.IndexOf(i.GetConnectionId()) == -1)
          {
            writer.SaveChildren = false;
            writer.Write(i);
            items1.Add(i.GetConnectionId());
          }
        }
      }

      /// <summary>
      /// Items that fail to read, or that are not connections, are skipped silently, so one bad
      /// entry does not stop the rest.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Deserialize(FRReader reader)
      {
        while (reader.NextItem())
        {
          try
          {
            DataConnectionBase i = reader.Read() as DataConnectionBase;
            if (i != null)
              list.Add(i);
          }
          catch
          {
          }
        }
      }

      /// <summary>
      /// Creates one instance per provider type and copies its connection string. Any entry whose
      /// creation or assignment throws is skipped.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void LoadFromConnectionInfos(List<ConnectionInfo> connectionInfos)
      {
        foreach (ConnectionInfo c in connectionInfos)
        {
          try
          {
            DataConnectionBase i = Activator.CreateInstance(c.ProviderType) as DataConnectionBase;
            i.ConnectionString = c.ConnectionString;
            list.Add(i);
          }
          catch
          {
          }
        }
      }

      /// <summary>
      /// Removes at most the first entry whose connection id matches, then inserts the given object
      /// at index 0. For example, [A, B, C] with a new B' sharing B's id becomes [B', A, C]. The
      /// replaced entry is dropped without being disposed.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void MoveToFront(DataConnectionBase connection)
      {
        for (int  i = 0; i < list.Count; i++)
        {
          try
          {
            if (list[i].GetConnectionId() == connection.GetConnectionId())
            {
              list.RemoveAt(i);
              break;
            }
          }
          catch
          {
          }
        }
        list.Insert(0, connection);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Remove(DataConnectionBase connection)
      {
        if (list.Contains(connection))
          list.Remove(connection);
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public DataConnectionBase[] ToArray()
      {
        return list.ToArray();
      }

      /// <summary>
      /// Disposes every connection it still holds and then empties the list. Callers must first
      /// remove any connection that is still in use.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public void Dispose()
      {
        foreach (DataConnectionBase k in list)
        {
          k.Dispose();
        }
        list.Clear();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      public ConnectionList()
      {
        list = new List<DataConnectionBase>();
      }
    }
  }
}
