/*
 * Shared helpers for the designer data tests: a fixture that puts a report with registered Orders
 * data, a decimal parameter and two styles into a Designer, and small implementations of what the
 * property grid gives type editors and converters. GridContext hands out the editor service only
 * for IWindowsFormsEditorService, and DropDownUser records the list an editor drops down and
 * selects a preset index in it, so editors run without a user.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using FastReport;
using FastReport.Data;
using FastReport.Design;
using Xunit;

// the window tests share the process's one display connection
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesignerData.Tests
{
    /// <summary>A report with an Orders table, a parameter and two styles, open in a designer.</summary>
    internal sealed class DesignerFixture : IDisposable
    {
        /// <summary>
        /// Columns are typed (int, string, decimal) so the data source exposes typed columns; one
        /// row is added.
        /// </summary>
        public DesignerFixture()
        {
            DataTable orders = new DataTable("Orders");
            orders.Columns.Add("ID", typeof(int));
            orders.Columns.Add("Customer", typeof(string));
            orders.Columns.Add("Amount", typeof(decimal));
            orders.Rows.Add(1, "Miller", 12.5m);
            Report = new Report();
            ReportPage page = new ReportPage { Name = "Page1" };
            Report.Pages.Add(page);
            // SetDefaults creates the page's default bands, which include the data band the text
            // goes on; First throws if none exists.
            page.SetDefaults();
            Text = new TextObject { Name = "Text1", Width = 100, Height = 20 };
            page.Bands.OfType<DataBand>().First().Objects.Add(Text);
            // Registered under "Orders", the table is then fetched back by that name and cast to
            // TableDataSource.
            Report.RegisterData(orders, "Orders");
            Report.Parameters.Add(new Parameter { Name = "MinAmount", DataType = typeof(decimal) });
            Report.Styles.Add(new Style { Name = "Header" });
            Report.Styles.Add(new Style { Name = "Body" });
            Orders = (TableDataSource)Report.GetDataSource("Orders");
            // The designer and the report are linked both ways before tests use them.
            Designer = new Designer { Report = Report };
            Report.Designer = Designer;
        }

        public Report Report { get; }
        public Designer Designer { get; }
        public TableDataSource Orders { get; }
        public TextObject Text { get; }

        public void Dispose()
        {
            // The designer is disposed before the report it shows.
            Designer.Dispose();
            Report.Dispose();
        }
    }

    /// <summary>What the property grid hands an editor or converter: the edited object and property.</summary>
    internal sealed class GridContext : ITypeDescriptorContext, IServiceProvider
    {
        /// <summary>
        /// editorService is optional; without it GetService returns null for every type.
        /// </summary>
        public GridContext(object instance, IWindowsFormsEditorService editorService = null)
        {
            Instance = instance;
            EditorService = editorService;
        }

        public object Instance { get; }
        public IWindowsFormsEditorService EditorService { get; }
        /// <summary>
        /// Container and PropertyDescriptor are both null, so an editor under test must not rely on
        /// them.
        /// </summary>
        public IContainer Container => null;
        public PropertyDescriptor PropertyDescriptor => null;
        public object GetService(Type serviceType) => serviceType == typeof(IWindowsFormsEditorService) ? EditorService : null;
        public void OnComponentChanged() { }
        /// <summary>
        /// Always allows the change; OnComponentChanged does nothing in return.
        /// </summary>
        public bool OnComponentChanging() => true;
    }

    /// <summary>Plays the user of a drop-down: picks an item of the list it shows.</summary>
    internal sealed class DropDownUser : IWindowsFormsEditorService
    {
        /// <summary>
        /// Index given to the list's SelectedIndex; ListBox throws ArgumentOutOfRangeException if
        /// it is outside the shown items.
        /// </summary>
        private readonly int pick;

        public DropDownUser(int pick) { this.pick = pick; }

        public bool Closed { get; private set; }
        public string[] Items { get; private set; }

        public void DropDownControl(Control control)
        {
            // The cast means only ListBox drop-downs are supported; any other control throws
            // InvalidCastException.
            ListBox list = (ListBox)control;
            // The item texts are captured from ToString before the pick changes the selection.
            Items = list.Items.Cast<object>().Select(x => x.ToString()).ToArray();
            list.SelectedIndex = pick;
        }

        /// <summary>
        /// Records the close so a test can check the editor closed its drop-down after the pick.
        /// </summary>
        public void CloseDropDown() => Closed = true;
        /// <summary>
        /// Dialogs are still shown modally.
        /// </summary>
        public DialogResult ShowDialog(Form dialog) => dialog.ShowDialog();
    }
}
