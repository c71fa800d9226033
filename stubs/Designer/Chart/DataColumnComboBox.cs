// Stand-in for the missing report designer's controls: an editable drop-down that offers the
// columns of a data source as expressions ("[Source.Column]"); its text is the choice.
using System.Windows.Forms;
using FastReport.Data;

namespace FastReport.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class DataColumnComboBox : ComboBox
    {
        private DataSourceBase dataSource;

        public DataColumnComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDown;
        }

        /// <summary>The report whose data sources are offered.</summary>
        public Report Report { get; set; }

        /// <summary>The data source whose columns are listed.</summary>
        public DataSourceBase DataSource
        {
            get => dataSource;
            set
            {
                dataSource = value;
                string text = Text;
                Items.Clear();
                if (value != null)
                    foreach (Column c in value.Columns)
                        Items.Add("[" + value.Alias + "." + c.Alias + "]");
                Text = text;
            }
        }
    }
}
