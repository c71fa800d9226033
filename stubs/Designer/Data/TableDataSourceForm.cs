// The editor of a table data source that DesignTimeEditors/TableDataSourceEditor.cs opens,
// missing from the project's files: the data source's alias, the columns it shows, and its
// query, which the project's SQL builder (SqlBuilder/SqlQueryBuilder.cs) writes from the checked
// columns.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using App.Controls.ScrollAware;
using DataSourceFields;
using FastReport.Data;
using FastReport.FastQueryBuilder;
using FastReport.Forms;
using FastReport.Utils;
using SqlBuilder;

namespace DesignTimeEditors
{
    internal class TableDataSourceForm : BaseForm
    {
        private readonly TableDataSource dataSource;
        private readonly TabControl pages = new TabControl { Dock = DockStyle.Fill };

        public TableDataSourceForm(TableDataSource dataSource)
        {
            this.dataSource = dataSource;
            Text = Res.Get("Forms,TableDataSource");
            Size = new Size(480, 400);

            TabPage general = new TabPage(Res.Get("Forms,TableDataSource,General"));
            general.Controls.Add(new Label { Text = Res.Get("Forms,TableDataSource,Alias"), Location = new Point(8, 12), AutoSize = true });
            Alias = new TextBox { Text = dataSource.Alias, Location = new Point(100, 8), Width = 300 };
            general.Controls.Add(Alias);

            dataSource.InitSchema();
            TabPage columns = new TabPage(Res.Get("Forms,TableDataSource,Columns"));
            Columns = new ScrollAwareCheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true };
            foreach (Column c in dataSource.Columns)
                Columns.Items.Add(c, c.Enabled);
            columns.Controls.Add(Columns);

            TabPage query = new TabPage(Res.Get("Forms,TableDataSource,Query"));
            SelectCommand = new TextBox { Text = dataSource.SelectCommand, Multiline = true, ScrollBars = ScrollBars.Both, Dock = DockStyle.Fill };
            BuildButton = new Button { Text = Res.Get("Forms,TableDataSource,Build"), Dock = DockStyle.Bottom };
            BuildButton.Click += (s, e) => SelectCommand.Text = BuildSelectCommand();
            query.Controls.Add(SelectCommand);
            query.Controls.Add(BuildButton);

            pages.TabPages.AddRange(new[] { general, columns, query });
            OkButton = new Button { Text = Res.Get("Buttons,OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(OkButton);
            Controls.Add(pages);
            Controls.Add(buttons);
            AcceptButton = OkButton;
            CancelButton = cancel;
            FormClosed += (s, e) =>
            {
                if (DialogResult == DialogResult.OK)
                    Apply();
            };
        }

        internal TextBox Alias { get; }
        internal CheckedListBox Columns { get; }
        internal TextBox SelectCommand { get; }
        internal Button BuildButton { get; }
        internal Button OkButton { get; }

        /// <summary>The page the form shows: 0 the alias, 1 the columns, 2 the query.</summary>
        public int VisiblePanelIndex
        {
            get => pages.SelectedIndex;
            set => pages.SelectedIndex = value;
        }

        /// <summary>The SELECT of the checked columns (all when none is checked) of the data source's table.</summary>
        private string BuildSelectCommand()
        {
            SourceTable table = new SourceTable(dataSource);
            QueryDefinition query = new QueryDefinition();
            query.Tables.Add(table);
            string[] chosen = Columns.CheckedItems.Cast<Column>().Select(c => c.Name).ToArray();
            foreach (Field field in table.GetFields())
                if (chosen.Length == 0 || chosen.Contains(field.Name))
                    query.Columns.Add(new QueryColumn(field));
            SqlQueryBuilder builder = new SqlQueryBuilder(query);
            builder.prefix = dataSource.Connection is MsSqlDataConnection ? "[]" : "\"\"";
            return builder.Build();
        }

        private void Apply()
        {
            dataSource.Alias = Alias.Text;
            for (int i = 0; i < Columns.Items.Count; i++)
                ((Column)Columns.Items[i]).Enabled = Columns.GetItemChecked(i);
            dataSource.SelectCommand = SelectCommand.Text;
        }
    }
}
