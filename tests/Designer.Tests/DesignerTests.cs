/*
 * Drives the report designer in tests. Each test gets a fresh Report loaded from a one-page
 * template whose title band holds Text1, opens it in the designer, and checks the pages tab, undo
 * and redo through the toolbar, saving and validation. The constructor points Config.Folder at a
 * temporary folder for that test, so files the designer writes land there. Dispose disposes every
 * open form before deleting the folder. Tests reach report.Designer only after Open has called
 * Design.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport;
using FastReport.Design;
using FastReport.Design.StandardDesigner;
using FastReport.Design.ToolWindows;
using FastReport.Utils;
using ReportDesigner.ScriptPages;
using Xunit;

namespace Designer.Tests
{
    /// <summary>The designer host with the project's document tab (ReportPagesDesigner).</summary>
    public class DesignerTests : IDisposable
    {
        /// <summary>
        /// A new GUID per instance gives each test its own folder, since xUnit builds a new class
        /// instance for every test.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "designer-" + Guid.NewGuid().ToString("N"));
        private readonly Report report = new Report();

        public DesignerTests()
        {
            Directory.CreateDirectory(dir);
            Config.Folder = dir;
            report.LoadFromString(@"<Report><ReportPage Name=""Page1""><ReportTitleBand Name=""Title"" Height=""40"">
<TextObject Name=""Text1"" Width=""100"" Height=""20"" Text=""Hello"" /></ReportTitleBand></ReportPage></Report>");
        }

        public void Dispose()
        {
            // ToArray copies the list first, because disposing a form removes it from
            // Application.OpenForms while it is being enumerated.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                f.Dispose();
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Opens the report in the designer and returns the tab that holds its pages; each test
        /// calls this once before using report.Designer.
        /// </summary>
        private ReportPagesDesigner Open()
        {
            report.Design(false);
            return report.Designer.Document;
        }

        [Fact]
        public void Design_OpensTheReportsPagesInTheDocumentTab()
        {
            ReportPagesDesigner doc = Open();
            Assert.IsType<DesignerForm>(report.Designer.FindForm());
            Assert.Same(report.Pages[0], doc.GetActivePage());
            // The first report page is expected at tab index 1, not 0.
            Assert.Equal(1, doc.GetSelectedTabIndex());
            Assert.IsType<ReportPageDesigner>(doc.GetActivePageDesigner());
            // A freshly opened report starts unmodified, with nothing to undo.
            Assert.False(doc.Modified);
            Assert.False(report.Designer.cmdUndo.Enabled);
        }

        [Fact]
        public void AddDeletePage_AndUndoRedo()
        {
            ReportPagesDesigner doc = Open();
            doc.AddReportPage();
            Assert.Equal(2, report.Pages.Count);
            Assert.Equal("Page2", report.Pages[1].Name);
            // The added page is expected to come with four bands already in it.
            Assert.Equal(4, ((ReportPage)report.Pages[1]).Bands.Count);
            Assert.Same(report.Pages[1], doc.GetActivePage());
            Assert.True(doc.Modified);

            report.Designer.cmdDeletePage.Invoke();
            Assert.Single(report.Pages);
            // With one page left, the delete command is expected to be disabled.
            Assert.False(report.Designer.cmdDeletePage.Enabled);

            // through the toolbar's buttons, which follow the report's undo state
            Button(report.Designer.cmdUndo).PerformClick();
            Assert.Equal(new[] { "Page1", "Page2" }, report.Pages.Cast<PageBase>().Select(p => p.Name));
            // The first undo brought back Page2 after Page1. This second one reverses
            // AddReportPage, which empties the undo stack and disables its button. Redo then
            // applies the add again, giving two pages.
            Button(report.Designer.cmdUndo).PerformClick();
            Assert.Single(report.Pages);
            Assert.False(Button(report.Designer.cmdUndo).Enabled);
            Button(report.Designer.cmdRedo).PerformClick();
            Assert.Equal(2, report.Pages.Count);
        }

        [Fact]
        public void UndoAfterNewPage_RemovesThePageAndShowsTheLastOne()
        {
            ReportPagesDesigner doc = Open();
            doc.AddReportPage();
            Button(report.Designer.cmdUndo).PerformClick();
            Assert.Single(report.Pages);
            // After undoing the add, the remaining page becomes the active one.
            Assert.Same(report.Pages[0], doc.GetActivePage());
            Button(report.Designer.cmdRedo).PerformClick();
            Assert.Equal(2, report.Pages.Count);
        }

        [Fact]
        public void UndoAfterSave_MarksTheReportModified()
        {
            ReportPagesDesigner doc = Open();
            ((TextObject)report.FindObject("Text1")).Text = "Changed";
            // Registers the direct text edit with the designer, so it becomes the step that the
            // undo below reverses.
            report.Designer.SetModified(null, "Change");
            report.FileName = Path.Combine(dir, "undone.frx");
            // Saving clears Modified. The undo afterwards must mark the report modified again and
            // enable Save, because the report now differs from the file.
            Assert.True(doc.SaveReport(false));
            Button(report.Designer.cmdUndo).PerformClick();
            Assert.Equal("Hello", ((TextObject)report.FindObject("Text1")).Text);
            Assert.True(doc.Modified);
            Assert.True(Button(report.Designer.cmdSave).Enabled);
        }

        /// <summary>
        /// Finds the toolbar button bound to a command through its Tag. Single throws if no button,
        /// or more than one, across the designer's tool strips matches.
        /// </summary>
        private ToolStripButton Button(DesignerCommand command) =>
            report.Designer.Controls.OfType<ToolStrip>().SelectMany(t => t.Items.OfType<ToolStripButton>()).Single(b => b.Tag == command);

        [Fact]
        public void ToolboxItems_TheReportAndTheDesignerControlPassTheToolboxFilter()
        {
            // what ToolboxService.GetToolboxItems lists of an assembly
            foreach (Type t in new[] { typeof(Report), typeof(DesignerControl) })
            {
                Assert.True(t.IsPublic && !t.IsAbstract && typeof(IComponent).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null, t.Name);
                Assert.NotEqual(ToolboxItemAttribute.None, TypeDescriptor.GetAttributes(t)[typeof(ToolboxItemAttribute)]);
            }
            // TextObject is expected to be kept off the toolbox by ToolboxItemAttribute.None.
            Assert.Equal(ToolboxItemAttribute.None, TypeDescriptor.GetAttributes(typeof(TextObject))[typeof(ToolboxItemAttribute)]);
        }

        [Fact]
        public void Save_WritesAReportThatLoadsWithTheSameObjects()
        {
            ReportPagesDesigner doc = Open();
            // Duplicating the page gives the saved file more objects to compare than the template
            // alone.
            doc.DuplicateActivePage();
            report.FileName = Path.Combine(dir, "saved.frx");
            Assert.True(doc.SaveReport(false));
            Assert.False(doc.Modified);
            // The saved path is expected first in the recent files list.
            Assert.Equal(report.FileName, report.Designer.cmdRecentFiles.Files[0]);

            Report loaded = new Report();
            loaded.Load(report.FileName);
            // Compares the type and name of every object in order, so an object lost or reordered
            // on reload fails the test.
            Assert.Equal(report.AllObjects.Select(o => o.GetType().Name + ":" + o.Name), loaded.AllObjects.Select(o => o.GetType().Name + ":" + o.Name));
            Assert.Equal("Hello", ((TextObject)loaded.FindObject("Text1")).Text);
        }

        [Fact]
        public void Validation_ListsDuplicateNamesAndObjectsOutsideTheirBand()
        {
            BandBase band = (BandBase)report.FindObject("Title");
            // A second Text1 at Top 30 with Height 20 ends at 50, past the band's height of 40, so
            // it breaks both rules at once.
            band.Objects.Add(new TextObject { Name = "Text1", Top = 30, Height = 20 });
            ReportPagesDesigner doc = Open();

            report.Designer.cmdReportValidation.Invoke();
            // Only the duplicate name carries the Error prefix; the out-of-band message has none.
            Assert.Equal(new[] { "Error: Text1: DuplicateName", "Text1: OutOfBand" }, report.Designer.MessagesWindow.Messages);

            ValidatorWindow window = report.Designer.ValidatorWindow;
            // UpdateErrors refills the validator's grid with one row per message.
            window.UpdateErrors();
            DataGridView grid = window.ParentControl.Controls.OfType<DataGridView>().Single();
            Assert.Equal(2, grid.Rows.Count);
            // Selecting a grid row selects its object in the designer. Row 0 refers to the added
            // duplicate, band.Objects[1], not the original Text1.
            grid.Rows[0].Selected = true;
            Assert.Same(band.Objects[1], report.Designer.SelectedObjects.Single());
        }
    }
}
