// The designer's cloud commands missing from the first commit: opening a template from the cloud
// into the designer, and the list of recently opened cloud files; written from their callers
// (OpenRecentCloudFileCommand, FileManager).
using System.Collections.Generic;
using FastReport.Auth;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>Opens a report template from the cloud in the designer.</summary>
    public class OpenViaCloudCommand : DesignerCommand
    {
        /// <summary>The cloud file the designer's report came from; a resave checks it for edits made since.</summary>
        internal static OpeningInstance CloudInstance { get; set; }

        /// <summary>The file to show next.</summary>
        internal OpeningInstance OpeningInstance { get; set; }

        internal OpenViaCloudCommand(Designer designer) : base(designer) { }

        protected override bool GetEnabled() => true;

        public override void Invoke()
        {
            OpeningInstance = CloudCommands.LoadFile();
            if (OpeningInstance == null)
                return;
            RefreshDesignerPage();
            Designer.cmdRecentFiles.AddCloudReportToDict(OpeningInstance.ReportName, OpeningInstance.FileId);
        }

        /// <summary>Asks the user to sign in until signed in or the sign-in window is cancelled; with always, the account window opens even when signed in.</summary>
        internal void ShowWindowUntilAuthentificatedOrAborted(bool always)
        {
            if (always && AuthService.Instance.User.IsAuthentificatedAndActive)
                using (AuthForm form = new AuthForm())
                    form.ShowDialog();
            CloudCommands.CheckAuthentication();
        }

        /// <summary>Loads the opened file into the designer's report and shows it.</summary>
        internal void RefreshDesignerPage()
        {
            Report report = Designer.Report ?? new Report();
            OpeningInstance.ReportStream.Position = 0;
            report.Load(OpeningInstance.ReportStream);
            report.FileName = OpeningInstance.ReportName;
            report.CloudFileInfo.FileId = OpeningInstance.FileId;
            report.CloudFileInfo.FolderId = OpeningInstance.FolderId;
            CloudInstance = OpeningInstance;
            Designer.Report = report;
        }
    }

    public partial class RecentFilesCommand
    {
        /// <summary>Puts a cloud file (name and id) into the recent cloud files, kept in the settings.</summary>
        internal void AddCloudReportToDict(string name, string id)
        {
            Designer.CloudReportDictionary.Remove(name);
            Designer.CloudReportDictionary[name] = id;
            XmlItem list = Config.Root.FindItem("Designer").FindItem("RecentCloudFiles");
            list.Clear();
            foreach (KeyValuePair<string, string> file in Designer.CloudReportDictionary)
            {
                XmlItem item = new XmlItem { Name = "File" };
                item.SetProp("Name", file.Key);
                item.SetProp("Id", file.Value);
                list.Items.Add(item);
            }
        }
    }
}
