/*
 * Renders the EmailExportSettings Blazor component with bUnit, handing it a WebReport and a
 * dictionary that it fills with the e-mail export parameters. The tests check three things: the
 * defaults written on first render, the flow of field changes into the dictionary and of
 * dictionary changes back into the fields, and how the format list follows the toolbar's export
 * switches. Each test instance owns its render context and a unique temp folder path, and Dispose
 * cleans up both.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Bunit;
using FastReport.Web;
using FastReport.Web.Blazor.Components.Internal.ExportSettings;
using Xunit;

namespace FastReportWeb.Tests
{
    /// <summary>The e-mail export panel of a web report, rendered as a page would render it.</summary>
    public class EmailExportSettingsTests : IDisposable
    {
        /// <summary>
        /// Hosts every render of the test. It is disposed in Dispose.
        /// </summary>
        private readonly BunitContext context = new BunitContext();
        /// <summary>
        /// The folder is unique to each instance and only the first test creates it, which is why
        /// Dispose checks that it exists before deleting it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "frweb-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            context.Dispose();
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
        }

        /// <summary>
        /// The dictionary instance is passed as is, so the test sees every write the component
        /// makes to ExportParameters.
        /// </summary>
        private IRenderedComponent<EmailExportSettings> Render(WebReport webReport, Dictionary<string, string> parameters) =>
            context.Render<EmailExportSettings>(ps => ps
                .Add(c => c.WebReport, webReport)
                .Add(c => c.ExportParameters, parameters));

        [Fact]
        public void Panel_ShowsTheWebReportsDefaults_AttachmentNamedAfterTheReportFile()
        {
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "Sales.frx");
            // A minimal template with only report info and one empty page is enough for the panel
            // to read a report name from it.
            File.WriteAllText(file, "<Report><ReportInfo Name=\"Sales\" /><ReportPage Name=\"Page1\" /></Report>");
            WebReport webReport = new WebReport();
            webReport.Report.Load(file);
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            var panel = Render(webReport, parameters);

            Assert.Equal("Title", panel.Find(".fr-webreport-popup-content-title").TextContent);
            // The labels appear in this order, and only the address label carries the required
            // marker.
            Assert.Equal(new[] { "Address*", "Subject", "Message", "Attachment", "NameAttachmentFile" },
                panel.FindAll(".fr-email-export-field label").Select(l => l.TextContent));
            Assert.True(panel.Find("#Email").HasAttribute("required"));
            Assert.Equal("", panel.Find("#Subject").GetAttribute("value"));
            Assert.Equal("pdf", panel.Find("#ExportFormat").GetAttribute("value"));
            Assert.Equal("Sales", panel.Find("#NameAttachmentFile").GetAttribute("value"));
            Assert.Equal("Sales", panel.Find("#NameAttachmentFile").GetAttribute("placeholder"));
            // Every format is offered by default, 25 options in all.
            Assert.Equal(25, panel.FindAll("#ExportFormat option").Count);
            // The first render alone fills all five keys, with the address, subject and message
            // empty and pdf as the format.
            Assert.Equal(new Dictionary<string, string>
            {
                ["Address"] = "", ["Subject"] = "", ["MessageBody"] = "", ["ExportFormat"] = "pdf", ["NameAttachmentFile"] = "Sales",
            }, parameters);
        }

        [Fact]
        public void ChangingTheFields_FillsTheExportParameters_AndAnEmptyNameFallsBackToReport()
        {
            Dictionary<string, string> parameters = new Dictionary<string, string>();
            var panel = Render(new WebReport(), parameters);
            // A WebReport with no loaded file leaves the attachment name empty, and the
            // placeholder falls back to "Report".
            Assert.Equal("", parameters["NameAttachmentFile"]);
            Assert.Equal("Report", panel.Find("#NameAttachmentFile").GetAttribute("placeholder"));

            // Change raises the input's change event the same way a user edit would, and each edit
            // writes its key in the dictionary.
            panel.Find("#Email").Change("office@example.com");
            panel.Find("#Subject").Change("Sales");
            panel.Find("#Message").Change("The report of the month.");
            panel.Find("#ExportFormat").Change("html");
            panel.Find("#NameAttachmentFile").Change("June");

            Assert.Equal("office@example.com", parameters["Address"]);
            Assert.Equal("Sales", parameters["Subject"]);
            Assert.Equal("The report of the month.", parameters["MessageBody"]);
            Assert.Equal("html", parameters["ExportFormat"]);
            Assert.Equal("June", parameters["NameAttachmentFile"]);
            // The placeholder follows the typed attachment name.
            Assert.Equal("June", panel.Find("#NameAttachmentFile").GetAttribute("placeholder"));

            // A change made to the parameters elsewhere shows on the next render.
            parameters["Subject"] = "Other";
            // Rendering again reads the dictionary, so a value written there from outside shows up
            // in the field.
            panel.Render();
            Assert.Equal("Other", panel.Find("#Subject").GetAttribute("value"));
        }

        [Fact]
        public void FormatsTurnedOffInTheExportMenu_AreNotOffered_ButPdfStaysTheDefault()
        {
            WebReport webReport = new WebReport();
            // Turning off three exports leaves 22 of the 25 options, and the remaining ones keep
            // their order starting with fpx, docx, pptx.
            webReport.Toolbar.Exports.ShowPdfExport = false;
            webReport.Toolbar.Exports.ShowExcel2007Export = false;
            webReport.Toolbar.Exports.ShowZplExport = false;
            Dictionary<string, string> parameters = new Dictionary<string, string>();

            var panel = Render(webReport, parameters);

            string[] offered = panel.FindAll("#ExportFormat option").Select(o => o.GetAttribute("value")).ToArray();
            Assert.Equal(22, offered.Length);
            Assert.Equal(new[] { "fpx", "docx", "pptx" }, offered.Take(3));
            Assert.DoesNotContain("pdf", offered);
            Assert.DoesNotContain("xlsx", offered);
            Assert.DoesNotContain("zpl", offered);
            // ExportFormat keeps pdf even though no option offers it any more.
            Assert.Equal("pdf", parameters["ExportFormat"]);
        }
    }
}
