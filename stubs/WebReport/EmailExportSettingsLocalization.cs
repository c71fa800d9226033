// Stand-in for the missing web report's texts of the e-mail export panel, taken from the web
// report's texts (see WebRes).
namespace FastReport.Web.Application.Localizations
{
    public class EmailExportSettingsLocalization
    {
        public string Title { get; }
        public string Email { get; }
        public string Address { get; }
        public string Subject { get; }
        public string Message { get; }
        public string Attachment { get; }
        public string NameAttachmentFile { get; }

        public EmailExportSettingsLocalization(WebRes res)
        {
            const string section = "Web,EmailExport,";
            Title = res.Get(section + "Title");
            Email = res.Get(section + "Email");
            Address = res.Get(section + "Address");
            Subject = res.Get(section + "Subject");
            Message = res.Get(section + "Message");
            Attachment = res.Get(section + "Attachment");
            NameAttachmentFile = res.Get(section + "NameAttachmentFile");
        }
    }
}
