/*
 * Builds the email export form shown in the report preview: recipient address, subject, message
 * body, attachment format and attachment file name. Each input is two-way bound to a string key in
 * the shared ExportParameters dictionary. OnInitialized seeds those keys before the first render,
 * and LocalizeForm (run from the base OnParametersSet) supplies the label texts. The render tree
 * is built by hand. Each field sits in its own sequence region, so the field helpers can reuse
 * small sequence numbers.
 */
using FastReport.Web.Application.Localizations;

using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

using System;
using System.IO;

namespace FastReport.Web.Blazor.Components.Internal.ExportSettings
{
    /// <summary>
    /// Blazor component for email export parameters that is displayd in report preview space
    /// </summary>
    public class EmailExportSettings : ExportSettingsBase
    {
        /// <summary>
        /// Each tuple pairs a toolbar visibility check with an option value and its display text.
        /// Options are emitted in this array order, and only for formats whose check returns true
        /// for the report's toolbar export settings.
        /// </summary>
        private static readonly (Func<ExportMenuSettings, bool> IsShown, string Value, string Text)[] AttachmentFormats =
        {
            (e => e.ShowPreparedReport, "fpx", "FPX"),
            (e => e.ShowPdfExport, "pdf", "PDF"),
            (e => e.ShowExcel2007Export, "xlsx", "Excel 2007"),
            (e => e.ShowWord2007Export, "docx", "Microsoft Word 2007"),
            (e => e.ShowPowerPoint2007Export, "pptx", "PowerPoint 2007"),
            (e => e.ShowTextExport, "txt", "Text/Matrix Printer"),
            (e => e.ShowRtfExport, "rtf", "Rich Text"),
            (e => e.ShowXpsExport, "xps", "XPS"),
            (e => e.ShowOdsExport, "ods", "Open Office Calc"),
            (e => e.ShowOdtExport, "odt", "Open Office Writer"),
            (e => e.ShowXmlExcelExport, "xml", "XML"),
            (e => e.ShowDbfExport, "dbf", "DBF"),
            (e => e.ShowCsvExport, "csv", "CSV"),
            (e => e.ShowSvgExport, "svg", "SVG"),
            (e => e.ShowMhtExport, "mht", "MHT (web-archive)"),
            (e => e.ShowExcel97Export, "xls", "Excel 97"),
            (e => e.ShowHpglExport, "hpgl", "Hpgl (plt)"),
            (e => e.ShowHTMLExport, "html", "HTML"),
            (e => e.ShowJsonExport, "json", "Json"),
            (e => e.ShowDxfExport, "dxf", "DXF"),
            (e => e.ShowLaTeXExport, "latex", "LaTeX"),
            (e => e.ShowPpmlExport, "ppml", "PPML"),
            (e => e.ShowPSExport, "ps", "PostScript"),
            (e => e.ShowXamlExport, "xaml", "XAML"),
            (e => e.ShowZplExport, "zpl", "ZPL"),
        };

        /// <summary>
        /// Taken from WebReport.Toolbar.Exports at initialization and read on every render to
        /// decide which attachment formats are offered.
        /// </summary>
        private ExportMenuSettings _exports;
        /// <summary>
        /// Built in LocalizeForm. Blazor runs OnInitialized and then OnParametersSet before the
        /// first render, so this field is set before BuildRenderTree dereferences it.
        /// </summary>
        private EmailExportSettingsLocalization _localization;

        /// <inheritdoc/>
        protected override void OnInitialized()
        {
            base.OnInitialized();

            _exports = WebReport.Toolbar.Exports;

            // These writes go into the dictionary instance passed in as a parameter, so the parent
            // sees the same values. Any values already stored under these keys are replaced.
            ExportParameters["Address"] = string.Empty;
            ExportParameters["Subject"] = string.Empty;
            ExportParameters["MessageBody"] = string.Empty;
            ExportParameters["ExportFormat"] = "pdf";
            // For a report file "Sales.frx" this stores "Sales". With no file name the stored
            // value is null or empty, and FileName then falls back to "Report".
            ExportParameters["NameAttachmentFile"] = Path.GetFileNameWithoutExtension(WebReport.Report.FileName);
        }

        /// <inheritdoc/>
        protected override void LocalizeForm()
        {
            var res = WebReport.Res;

            _localization = new EmailExportSettingsLocalization(res);
        }

        /// <inheritdoc/>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fr-webreport-popup-content-export-parameters");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "fr-webreport-popup-content-title");
            builder.AddContent(4, _localization.Title);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n\r\n");

            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "fr-email-export-form");
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "fr-webreport-popup-content-export-parameters");
            builder.OpenElement(10, "label");
            builder.AddAttribute(11, "class", "fr-webreport-popup-settings-title");
            builder.AddContent(12, _localization.Email);
            builder.CloseElement();

            builder.AddMarkupContent(13, "\r\n\r\n        ");
            // Only the address field is required. It gets the HTML required attribute and a star
            // in its label.
            RenderTextField(builder, 14, _localization.Address, true, "input", "Email", "fr-email-export-input", "Address");

            builder.AddMarkupContent(15, "\r\n\r\n        ");
            RenderTextField(builder, 16, _localization.Subject, false, "input", "Subject", "fr-email-export-input", "Subject");

            builder.AddMarkupContent(17, "\r\n\r\n        ");
            RenderTextField(builder, 18, _localization.Message, false, "textarea", "Message", "fr-email-export-textarea", "MessageBody");

            builder.AddMarkupContent(19, "\r\n\r\n        ");
            RenderFormatField(builder, 20);

            builder.AddMarkupContent(21, "\r\n\r\n        ");
            // The placeholder is computed during this render from the current attachment name, so
            // it shows "Report" while that value is empty.
            RenderTextField(builder, 22, _localization.NameAttachmentFile, false, "input", "NameAttachmentFile", "fr-email-export-input", "NameAttachmentFile", FileName);

            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one labelled input or textarea bound to ExportParameters[key]. The region opened
        /// here scopes sequence numbers 10 to 16 so they do not clash across the several calls.
        /// </summary>
        private void RenderTextField(RenderTreeBuilder builder, int sequence, string label, bool required,
            string elementName, string id, string cssClass, string key, string placeholder = null)
        {
            builder.OpenRegion(sequence);
            OpenField(builder, label, required);

            // OpenField leaves its wrapper div open. The second CloseElement below closes it, so
            // the two closes must stay paired with that call.
            builder.OpenElement(10, elementName);
            builder.AddAttribute(11, "id", id);
            builder.AddAttribute(12, "class", cssClass);
            if (required)
            {
                builder.AddAttribute(13, "required");
            }
            if (placeholder != null)
            {
                builder.AddAttribute(14, "placeholder", placeholder);
            }
            // AddBinding uses two sequence numbers, 15 and 16, which is why no other attribute in
            // this element uses them.
            AddBinding(builder, 15, key);
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Renders the attachment format select, bound to ExportParameters["ExportFormat"].
        /// </summary>
        private void RenderFormatField(RenderTreeBuilder builder, int sequence)
        {
            builder.OpenRegion(sequence);
            OpenField(builder, _localization.Attachment, false);

            builder.OpenElement(10, "select");
            builder.AddAttribute(11, "id", "ExportFormat");
            builder.AddAttribute(12, "class", "fr-email-export-select");
            // This binding takes sequence numbers 13 and 14, so the option elements start at 15.
            AddBinding(builder, 13, "ExportFormat");

            foreach (var format in AttachmentFormats)
            {
                if (format.IsShown(_exports))
                {
                    builder.OpenElement(15, "option");
                    builder.AddAttribute(16, "value", format.Value);
                    builder.AddContent(17, format.Text);
                    builder.CloseElement();
                }
            }

            builder.CloseElement();

            builder.CloseElement();
            builder.CloseRegion();
        }

        /// <summary>
        /// Opens a field wrapper div with its label and a required star when requested, then
        /// returns with that div still open for the caller to fill and close.
        /// </summary>
        private static void OpenField(RenderTreeBuilder builder, string label, bool required)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "fr-email-export-field");
            builder.OpenElement(2, "label");
            builder.AddContent(3, label);
            if (required)
            {
                builder.AddMarkupContent(4, "<span class=\"fr-required-star\">*</span>");
            }
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n            ");
        }

        /// <summary>
        /// Renders the current dictionary value as the value attribute and an onchange binder that
        /// writes the new string back under the same key. Two consecutive sequence numbers starting
        /// at sequence are used.
        /// </summary>
        private void AddBinding(RenderTreeBuilder builder, int sequence, string key)
        {
            builder.AddAttribute(sequence, "value", BindConverter.FormatValue(ExportParameters[key]));
            builder.AddAttribute(sequence + 1, "onchange",
                EventCallback.Factory.CreateBinder(this, (string value) => ExportParameters[key] = value, ExportParameters[key]));
            // Tells the renderer that the change event updates the value attribute, so the
            // browser's edited value is kept in sync with later diffs.
            builder.SetUpdatesAttributeName("value");
        }

        /// <summary>
        /// Reads the NameAttachmentFile key directly, so it relies on OnInitialized having created
        /// that key. An empty or null value yields "Report".
        /// </summary>
        private string FileName
        {
            get
            {
                if (!string.IsNullOrEmpty(ExportParameters["NameAttachmentFile"]))
                {
                    return ExportParameters["NameAttachmentFile"];
                }

                return "Report";
            }
        }
    }
}
