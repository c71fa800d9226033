// Stand-in for the missing report designer: the dialog that makes a new data connection (pick its
// kind, then set its properties: file, separator, connection string...) or edits one; and the
// wizard that adds a table of a SQL query to a connection. The connection wizard opens both.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Forms;
using FastReport.Utils;

namespace FastReport.Data
{
    /// <summary>
    /// ConnectionDialog lists every non-abstract type in DataConnectionBase's assembly that derives
    /// from it and has a parameterless constructor, sorted by name. Picking a type other than the
    /// current connection's makes a new instance. Setting Connection shows it in the property grid
    /// and selects its type. If the dialog is shown with no connection, the first type is picked.
    /// TableWizardForm edits a table's alias and SELECT command, and on OK writes the name to both
    /// Alias and TableName.
    /// </summary>
    internal class ConnectionDialog : BaseDialogForm
    {
        private readonly ComboBox cbxType = new ComboBox { Location = new Point(8, 8), Width = 384, DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly PropertyGrid pgProperties = new PropertyGrid { Location = new Point(8, 38), Size = new Size(384, 280), ToolbarVisible = false, HelpVisible = false };
        private DataConnectionBase connection;

        public ConnectionDialog()
        {
            Name = "ConnectionDialog";
            ClientSize = new Size(400, 360);
            pgProperties.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
            cbxType.Items.AddRange(typeof(DataConnectionBase).Assembly.GetTypes()
                .Where(t => typeof(DataConnectionBase).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .OrderBy(t => t.Name).Select(t => (object)new TypeItem(t)).ToArray());
            cbxType.SelectedIndexChanged += (s, e) =>
            {
                Type type = ((TypeItem)cbxType.SelectedItem).Type;
                if (connection == null || connection.GetType() != type)
                    Connection = (DataConnectionBase)Activator.CreateInstance(type);
            };
            Controls.Add(cbxType);
            Controls.Add(pgProperties);
            Localize();
        }

        /// <summary>The connection made or edited.</summary>
        public DataConnectionBase Connection
        {
            get => connection;
            set
            {
                connection = value;
                pgProperties.SelectedObject = value;
                cbxType.SelectedItem = cbxType.Items.Cast<TypeItem>().FirstOrDefault(i => i.Type == value?.GetType());
            }
        }

        /// <summary>In edit mode the connection's kind stays as it is.</summary>
        public void SetEditMode(bool value) => cbxType.Enabled = !value;

        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,ConnectionDialog");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (connection == null && cbxType.Items.Count > 0)
                cbxType.SelectedIndex = 0;
        }

        private class TypeItem
        {
            public TypeItem(Type type) { Type = type; }
            public Type Type { get; }
            public override string ToString() => Type.Name;
        }
    }

    /// <summary>Adds a table whose rows a SQL query gives: its name and the query.</summary>
    internal class TableWizardForm : BaseDialogForm
    {
        private readonly TableDataSource table;
        private readonly TextBox tbName = new TextBox { Location = new Point(8, 26), Width = 384 };
        private readonly TextBox tbQuery = new TextBox { Location = new Point(8, 74), Size = new Size(384, 200), Multiline = true, ScrollBars = ScrollBars.Both };

        public TableWizardForm(TableDataSource table)
        {
            this.table = table;
            Name = "TableWizardForm";
            ClientSize = new Size(400, 320);
            tbName.Text = table.Alias;
            tbQuery.Text = table.SelectCommand;
            Controls.Add(new Label { Location = new Point(8, 8), AutoSize = true, Text = Res.Get("Forms,TableWizard,Name") });
            Controls.Add(tbName);
            Controls.Add(new Label { Location = new Point(8, 56), AutoSize = true, Text = Res.Get("Forms,TableWizard,Query") });
            Controls.Add(tbQuery);
            Localize();
        }

        public override void Localize()
        {
            base.Localize();
            Text = Res.Get("Forms,TableWizard");
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                table.Alias = tbName.Text;
                table.TableName = tbName.Text;
                table.SelectCommand = tbQuery.Text;
            }
            base.OnFormClosed(e);
        }
    }
}
