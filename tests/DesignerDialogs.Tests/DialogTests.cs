/*
 * These tests drive the designer's dialogs the way a user would and then check what reached the
 * report, the designer or the files on disk. A dialog's actions are queued with When or WhenShown
 * before the call that opens it, because that call blocks until the dialog closes. The queued
 * action then runs from a timer tick inside the dialog's message loop. There it reaches private
 * controls through Get, or private handlers through Call, and clicks buttons. Each test gets its
 * own temporary folder as current directory and Config.Folder, which Dispose removes. Parallel
 * runs are disabled because the tests change the current directory and static settings such as
 * Config and WorkspaceOptions.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DataConnectionEditor;
using DbfExportForms;
using DesignerOptionsUi;
using DesignerWorkspace;
using FastReport;
using FastReport.Controls;
using FastReport.Data;
using FastReport.Export.Dbf;
using FastReport.Forms;
using FastReport.Utils;
using PopupEditing;
using PrintSettingsDialogs;
using ReportDesigner.ScriptPages;
using TextSearchDialogs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DesignerDialogs.Tests
{
    /// <summary>The project's dialogs, each opened where the program opens it.</summary>
    public class DialogTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives every test its own empty folder, since xUnit builds a new
        /// instance for each test; the "N" format keeps the name free of hyphens and braces.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "dialogs-" + Guid.NewGuid().ToString("N"));
        private readonly string oldDirectory = Environment.CurrentDirectory;
        private readonly Report report = new Report();

        public DialogTests()
        {
            Directory.CreateDirectory(dir);
            // Relative paths, such as the printer output read later under dir, resolve inside the
            // temporary folder.
            Environment.CurrentDirectory = dir;
            Config.Folder = dir;
        }

        public void Dispose()
        {
            // ToArray takes a snapshot first, because disposing a form removes it from OpenForms
            // and would change the collection while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            // The old directory is restored before the delete, so the folder is no longer the
            // process's current directory when it is removed.
            Environment.CurrentDirectory = oldDirectory;
            Directory.Delete(dir, true);
        }

        /// <summary>Acts once the condition holds, as a user would while a dialog is open.</summary>
        private static void When(Func<bool> condition, Action act)
        {
            // This is the Windows Forms timer, so Tick runs on the UI thread and keeps firing
            // while a modal dialog pumps messages; the condition is polled every 50 ms.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                if (!condition())
                    return;
                // The timer is stopped and disposed before act runs, so act runs once even if it
                // opens another modal dialog whose message loop would keep delivering ticks.
                timer.Stop();
                timer.Dispose();
                act();
            };
            timer.Start();
        }

        /// <summary>
        /// Only visible forms count, so a dialog that is closed or hidden but still listed in
        /// OpenForms is not picked up.
        /// </summary>
        private static T Shown<T>() where T : Form => Application.OpenForms.OfType<T>().FirstOrDefault(f => f.Visible);

        /// <summary>Acts on the dialog of that type once it shows.</summary>
        private static void WhenShown<T>(Action<T> act) where T : Form => When(() => Shown<T>() != null, () => act(Shown<T>()));

        /// <summary>The message box shown, if any.</summary>
        private static Form MessageBoxShown() =>
            Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && f.GetType().Name.Contains("MessageBox"));

        /// <summary>A control or field of a dialog.</summary>
        private static T Get<T>(object owner, string name)
        {
            // Walks up the base types, because a lookup on the derived type with NonPublic does
            // not return private fields declared in a base class.
            for (Type t = owner.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo f = t.GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
                if (f != null)
                    return (T)f.GetValue(owner);
            }
            // Reached only when no type in the chain declares the name; a field of the wrong type
            // instead fails at the cast above.
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        /// <summary>
        /// Looks up a non-public instance method by name, which lets the grid test feed mouse
        /// events straight into the view's protected handlers.
        /// </summary>
        private static void Call(object owner, string method, params object[] args) =>
            owner.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);

        private FastReport.Design.Designer Design(string frx)
        {
            // Each test loads its own layout into the fresh Report and then opens the designer on
            // it, whose commands the tests invoke.
            report.LoadFromString(frx);
            report.Design(false);
            return report.Designer;
        }

        /// <summary>
        /// The two texts differ in case ("Hello" and "HELLO"), so a search without Match Case finds
        /// both, while "HELLO" with Match Case finds only Text2.
        /// </summary>
        private const string TwoTexts = @"<Report><ReportPage Name=""Page1""><ReportTitleBand Name=""Title"" Height=""60"">
<TextObject Name=""Text1"" Width=""100"" Height=""20"" Text=""Hello world"" />
<TextObject Name=""Text2"" Top=""30"" Width=""100"" Height=""20"" Text=""Say HELLO"" /></ReportTitleBand></ReportPage></Report>";

        [Fact]
        public void AddData_WizardAddsANewCsvConnectionWithItsTable()
        {
            string csv = Path.Combine(dir, "Customers.csv");
            File.WriteAllText(csv, "Name;City\nMeier;Bonn\nSchulz;Köln\n");
            FastReport.Design.Designer designer = Design(TwoTexts);
            // Both handlers are queued before cmdAddData is invoked, and the inner one before
            // btnNewConnection is clicked, because each click or invoke opens a modal window and
            // does not return until that window closes.
            WhenShown<ConnectionEditorForm>(wizard =>
            {
                WhenShown<ConnectionDialog>(dialog =>
                {
                    // With FieldNamesInFirstString set, the first line "Name;City" becomes the
                    // column names and the remaining two lines become rows.
                    dialog.Connection = new CsvDataConnection { CsvFile = csv, FieldNamesInFirstString = true };
                    Get<Button>(dialog, "btnOk").PerformClick();
                });
                Get<Button>(wizard, "btnNewConnection").PerformClick();
                Get<TextBox>(wizard, "tbConnName").Text = "Customers";
                Get<Button>(wizard, "btnNext").PerformClick();
                // The new connection offers exactly one table, and it is already checked, so
                // Finish adds it without any further choice.
                Assert.True(Get<TreeView>(wizard, "tvTables").Nodes.Cast<TreeNode>().Single().Checked);
                Get<Button>(wizard, "btnFinish").PerformClick();
            });
            designer.cmdAddData.Invoke();

            CsvDataConnection connection = Assert.IsType<CsvDataConnection>(report.Dictionary.Connections.Single());
            Assert.Equal("Customers", connection.Name);
            TableDataSource table = connection.Tables.Single();
            Assert.Equal(new[] { "Name", "City" }, table.Columns.Select(c => c.Name));
            Assert.True(designer.Modified);

            // the wizard remembers the connection: the settings keep it, and the next wizard offers it first
            Config.SaveConfig();
            WhenShown<ConnectionEditorForm>(wizard =>
            {
                // Items[0] must be a CsvDataConnection pointing at the same file, which shows the
                // saved settings offer the earlier connection first.
                Assert.Equal(csv, ((CsvDataConnection)Get<ComboBox>(wizard, "cbxConnections").Items[0]).CsvFile);
                Get<Button>(wizard, "btnCancel").PerformClick();
            });
            designer.cmdAddData.Invoke();
            // Cancel leaves the dictionary as it was, still holding the same connection object.
            Assert.Same(connection, report.Dictionary.Connections.Single());
        }

        [Fact]
        public void AddData_WithAnApplicationConnection_TheWizardOnlyChoosesItsTables_AndOnlyBorrowsItsConnectionString()
        {
            FastReport.Design.Designer designer = Design(TwoTexts);
            // The static setting is cleared in finally, so a failing assertion cannot carry it
            // into the other tests.
            Config.DesignerSettings.ApplicationConnection = new CsvDataConnection { ConnectionString = "lent" };
            // "lent" names no file, so the wizard says why it can't read the tables
            bool error = false;
            try
            {
                // Two handlers are queued: the first closes the error box, and the second waits
                // until the error has been seen, the box is gone and the wizard is visible.
                When(() => MessageBoxShown() != null, () =>
                {
                    error = true;
                    MessageBoxShown().Close();
                });
                When(() => error && MessageBoxShown() == null && Shown<ConnectionEditorForm>() != null, () =>
                {
                    ConnectionEditorForm wizard = Shown<ConnectionEditorForm>();
                    // The wizard opens directly on panel 1 with Next hidden and the connection
                    // list disabled, so only the tables can be chosen.
                    Assert.Equal(1, wizard.VisiblePanelIndex);
                    Assert.False(Get<Button>(wizard, "btnNext").Visible);
                    Assert.False(Get<ComboBox>(wizard, "cbxConnections").Enabled);
                    Assert.Equal("lent", wizard.Connection.ConnectionString);
                    Get<Button>(wizard, "btnFinish").PerformClick();
                });
                designer.cmdAddData.Invoke();
            }
            finally
            {
                Config.DesignerSettings.ApplicationConnection = null;
            }
            Assert.True(error);
            DataConnectionBase connection = report.Dictionary.Connections.Single();
            Assert.IsType<CsvDataConnection>(connection);
            // The added connection is a new CsvDataConnection with an empty connection string, so
            // "lent" was used only while the wizard ran.
            Assert.Equal("", connection.ConnectionString);
        }

        [Fact]
        public void Print_DialogsPageRangeReachesThePrinter()
        {
            // The report has three pages, so a range of "2-3" selects two of them.
            report.LoadFromString(@"<Report><ReportPage Name=""P1""><ReportTitleBand Height=""20"" /></ReportPage>
<ReportPage Name=""P2""><ReportTitleBand Height=""20"" /></ReportPage><ReportPage Name=""P3""><ReportTitleBand Height=""20"" /></ReportPage></Report>");
            report.ReportInfo.Name = "Three";
            WhenShown<PrinterSettingsForm>(dialog =>
            {
                Get<RadioButton>(dialog, "rbNumbers").Checked = true;
                Get<TextBox>(dialog, "tbNumbers").Text = "2-3";
                Get<NumericUpDown>(dialog, "udCount").Value = 2;
                Get<Button>(dialog, "btnOk").PerformClick();
            });
            report.Print();

            // PreparedPages still holds all three pages: the range limits what is printed, not
            // what is prepared.
            Assert.Equal(3, report.PreparedPages.Count);
            Assert.Equal(PageRange.PageNumbers, report.PrintSettings.PageRange);
            // Two pages printed twice each give the 4 image files expected here.
            Assert.Equal(4, Directory.GetFiles(Path.Combine(dir, "printer", "Default"), "Three *.png").Length);
        }

        [Fact]
        public void Print_PageNumbersWithLetters_KeepTheDialogOpenWithAnError()
        {
            report.LoadFromString(@"<Report><ReportPage Name=""P1""><ReportTitleBand Height=""20"" /></ReportPage>
<ReportPage Name=""P2""><ReportTitleBand Height=""20"" /></ReportPage></Report>");
            report.ReportInfo.Name = "Two";
            bool error = false;
            WhenShown<PrinterSettingsForm>(dialog =>
            {
                Get<RadioButton>(dialog, "rbNumbers").Checked = true;
                Get<TextBox>(dialog, "tbNumbers").Text = "1,a";
                // The error handler is queued before OK is clicked, because the message box for
                // "1,a" is modal and blocks the click until it closes.
                When(() => MessageBoxShown() != null, () =>
                {
                    error = true;
                    MessageBoxShown().Close();
                    // The retry waits until the box has fully closed, then enters a valid page and
                    // presses OK again, which ends the dialog normally.
                    When(() => MessageBoxShown() == null, () =>
                    {
                        Get<TextBox>(dialog, "tbNumbers").Text = "2";
                        Get<Button>(dialog, "btnOk").PerformClick();
                    });
                });
                Get<Button>(dialog, "btnOk").PerformClick();
            });
            report.Print();

            Assert.True(error);
            Assert.Equal("2", report.PrintSettings.PageNumbers);
            // A single file shows that only page 2 was printed, once.
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "printer", "Default"), "Two *.png"));
        }

        [Fact]
        public void DbfExport_DialogsChoicesReachTheExport_AndTheFileHoldsTheDataRows()
        {
            DataTable data = new DataTable("Items");
            data.Columns.Add("Item");
            data.Columns.Add("Qty");
            data.Rows.Add("Screws", "40");
            data.Rows.Add("Nuts", "12");
            report.LoadFromString(@"<Report><ReportPage Name=""Page1""><PageHeaderBand Name=""Header"" Height=""20"">
<TextObject Name=""Head"" Width=""200"" Height=""20"" Text=""Stock list"" /></PageHeaderBand>
<DataBand Name=""Data"" Height=""20"" DataSource=""Items""><TextObject Name=""Item"" Width=""100"" Height=""20"" Text=""[Items.Item]"" />
<TextObject Name=""Qty"" Left=""120"" Width=""50"" Height=""20"" Text=""[Items.Qty]"" /></DataBand></ReportPage></Report>");
            // The name "Items" matches the DataBand's DataSource, so the band repeats once per
            // table row.
            report.RegisterData(data, "Items");
            report.Prepare();

            // an earlier export loaded its field names from a file; the box is unchecked now
            using (DBFExport export = new DBFExport { LoadFieldNamesFromFile = true })
            {
                WhenShown<DbfExportForm>(dialog =>
                {
                    Get<CheckBox>(dialog, "cbLoadFieldNames").Checked = false;
                    Get<CheckBox>(dialog, "cbDataOnly").Checked = true;
                    Get<ComboBox>(dialog, "cbxEncoding").SelectedIndex = 0;
                    Get<Button>(dialog, "btnOk").PerformClick();
                });
                Assert.True(export.ShowDialog());
                Assert.True(export.DataOnly);
                // Index 0 of the encoding list maps to Encoding.Default, and the rows are decoded
                // with the same encoding below.
                Assert.Equal(Encoding.Default, export.Encoding);
                Assert.False(export.LoadFieldNamesFromFile);
                export.Export(report, Path.Combine(dir, "stock.dbf"));
            }

            byte[] dbf = File.ReadAllBytes(Path.Combine(dir, "stock.dbf"));
            // In a dBASE header, bytes 4 to 7 hold the record count and bytes 8 to 9 and 10 to 11
            // hold the header and record lengths, all little endian.
            int records = BitConverter.ToInt32(dbf, 4), headerLength = BitConverter.ToInt16(dbf, 8), recordLength = BitConverter.ToInt16(dbf, 10);
            // Each record starts with a one-byte deletion flag, hence the +1 offset and the length
            // of recordLength - 1.
            string[] rows = Enumerable.Range(0, records)
                .Select(i => Encoding.Default.GetString(dbf, headerLength + i * recordLength + 1, recordLength - 1)).ToArray();
            // With DataOnly set, the page header "Stock list" is not written, so exactly the two
            // data rows remain.
            Assert.Equal(2, records);
            // Fields are padded with spaces to a fixed width, so removing every space leaves
            // "Screws" followed by "40".
            Assert.Equal("Screws40", rows[0].Replace(" ", ""));
            // The first six characters and the last two keep "Nuts" with its padding and the
            // quantity at the end of the record.
            Assert.Equal("Nuts  12", rows[1].Substring(0, 6) + rows[1].Substring(rows[1].Length - 2));
        }

        [Fact]
        public void ReplaceAll_ChangesTheMatchingTextObjects()
        {
            FastReport.Design.Designer designer = Design(TwoTexts);
            // The dialog can be found right after the command returns, so here it does not block,
            // unlike the dialogs handled through When.
            designer.cmdReplace.Invoke();
            FindReplaceDialog dialog = Application.OpenForms.OfType<FindReplaceDialog>().Single();
            // Without Match Case, "hello" matches both "Hello world" and "Say HELLO", and each
            // match is replaced.
            Get<ComboBox>(dialog, "cbxFind").Text = "hello";
            Get<ComboBox>(dialog, "cbxReplace").Text = "bye";
            // a Find Next first: Replace All still starts at the first object
            Get<Button>(dialog, "btnFindNext").PerformClick();
            Get<Button>(dialog, "btnReplaceAll").PerformClick();

            Assert.Equal("bye world", ((TextObject)report.FindObject("Text1")).Text);
            Assert.Equal("Say bye", ((TextObject)report.FindObject("Text2")).Text);
            Assert.True(designer.Modified);
        }

        [Fact]
        public void FindNext_WithMatchCase_SelectsTheNextMatchingObject()
        {
            FastReport.Design.Designer designer = Design(TwoTexts);
            designer.cmdFind.Invoke();
            FindReplaceDialog dialog = Application.OpenForms.OfType<FindReplaceDialog>().Single();
            Get<ComboBox>(dialog, "cbxFind").Text = "HELLO";
            Get<CheckBox>(dialog, "cbMatchCase").Checked = true;
            Get<Button>(dialog, "btnFindNext").PerformClick();

            // With Match Case only Text2 contains "HELLO", so Find Next selects it and leaves its
            // text unchanged.
            Assert.Same(report.FindObject("Text2"), designer.SelectedObjects.Single());
            Assert.Equal("Say HELLO", ((TextObject)report.FindObject("Text2")).Text);
        }

        [Fact]
        public void ReplaceAll_OnTheScriptTab_ChangesTheScript()
        {
            FastReport.Design.Designer designer = Design(TwoTexts);
            ReportPagesDesigner doc = designer.Document;
            // Tab 0 is the script tab, so the find dialog works on the script editor's text
            // instead of the report objects.
            doc.SetSelectedTabIndex(0);
            doc.Editor.Edit.Text = "int count = 1; int total = count + count;";
            designer.cmdReplace.Invoke();
            FindReplaceDialog dialog = Application.OpenForms.OfType<FindReplaceDialog>().Single();
            Get<ComboBox>(dialog, "cbxFind").Text = "count";
            Get<ComboBox>(dialog, "cbxReplace").Text = "n";
            Get<Button>(dialog, "btnReplaceAll").PerformClick();

            // Every "count" is replaced, including the declaration, while "total" and the rest of
            // the script are untouched.
            Assert.Equal("int n = 1; int total = n + n;", doc.Editor.Edit.Text);
        }

        [Fact]
        public void GridOptions_ChangeTheGridThePageViewSnapsTo()
        {
            FastReport.Design.Designer designer = Design(TwoTexts);
            try
            {
                WhenShown<DesignerOptionsForm>(dialog =>
                {
                    // The options dialog keeps its pages in a private list, and the grid page is
                    // the only GridOptionsPage in it.
                    GridOptionsPage page = Get<System.Collections.Generic.List<DesignerOptionsPage>>(dialog, "pages").OfType<GridOptionsPage>().Single();
                    Get<RadioButton>(page, "rbMillimeters").Checked = true;
                    Get<TextBox>(page, "tbGridSize").Text = "5";
                    Get<CheckBox>(page, "cbSnap").Checked = true;
                    Get<CheckBox>(page, "cbSnapToGrid").Checked = true;
                    Get<Button>(dialog, "btnOk").PerformClick();
                });
                designer.cmdOptions.Invoke();
                Assert.Equal(PageUnits.Millimeters, WorkspaceOptions.Grid.GetUnits());
                // The step is compared in the designer's units, as 5 millimeters converted with
                // Units.Millimeters, to three decimal places.
                Assert.Equal(5 * Units.Millimeters, WorkspaceOptions.Grid.GetStepSize(), 3);

                // drag Text1 by 30 and 7 pixels: it lands on the nearest grid point (2 steps right, none down)
                ReportPageDesigner view = (ReportPageDesigner)designer.Document.GetActivePageDesigner();
                ReportPage page1 = (ReportPage)report.Pages[0];
                System.Drawing.Point start = new System.Drawing.Point((int)(page1.LeftMargin * Units.Millimeters) + 15, (int)(page1.TopMargin * Units.Millimeters) + 16 + 15);
                // A move with no button comes first, so the view has seen the pointer over Text1
                // before the button goes down.
                Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.None, 0, start.X, start.Y, 0));
                Call(view, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, start.X, start.Y, 0));
                // Dragging with the left button held moves the selected object by 30 pixels right
                // and 7 pixels down before snapping.
                Call(view, "OnMouseMove", new MouseEventArgs(MouseButtons.Left, 0, start.X + 30, start.Y + 7, 0));
                Call(view, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, start.X + 30, start.Y + 7, 0));

                TextObject text = (TextObject)report.FindObject("Text1");
                Assert.Same(text, designer.SelectedObjects.Single());
                // Left ends at exactly two grid steps and Top stays 0, so the drag was snapped to
                // the grid and not applied pixel for pixel.
                Assert.Equal(2 * 5 * Units.Millimeters, text.Left, 3);
                Assert.Equal(0, text.Top);
                Assert.True(designer.Modified);
            }
            finally
            {
                // Grid units are static and shared by every test, so they are set back to
                // centimeters even if an assertion fails.
                WorkspaceOptions.Grid.SetUnits(PageUnits.Centimeters);
            }
        }

        [Fact]
        public void ValuePopup_ReturnsTheValueTyped_AndReportsChangesAsItself()
        {
            using (Form owner = new Form())
            {
                // The owner is shown first, because the popup is shown relative to that window.
                owner.Show();
                ValuePopup popup = new ValuePopup(owner);
                object sender = null;
                popup.ValueChanged += (s, e) => sender = s;
                popup.SetValue(3);
                popup.Show(owner, 10, 10);
                // The number box sits inside the popup's first child control, so it is found there
                // rather than among the popup's own controls.
                NumericUpDown box = popup.Controls[0].Controls.OfType<NumericUpDown>().Single();
                // Setting Text is enough for GetValue to return 42 here, with no Enter key and no
                // focus change.
                box.Text = "42";

                Assert.Equal(42, popup.GetValue());
                // The ValueChanged handler gets the popup itself as sender, not the inner number
                // box.
                Assert.Same(popup, sender);
            }
        }
    }
}
