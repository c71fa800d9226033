// Joins the cloud to the designer: the cloud toolbar (open, save and resave templates and prepared
// reports in the cloud, cloud data sources, the browser preview, recent cloud files) and the
// account command, and reads the cloud server and API key from the settings.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using FastReport.Cloud.FastReport;
using FastReport.Cloud.FastReport.ListViewCloud;
using FastReport.Cloud.FastReport.Models;
using FastReport.Data;
using FastReport.Utils;

namespace FastReport.Design
{
    public partial class Designer
    {
        /// <summary>The recent cloud files: name to file id.</summary>
        internal Dictionary<string, string> CloudReportDictionary { get; } = new Dictionary<string, string>();

        public OpenViaCloudCommand cmdOpenViaCloud { get; private set; }

        public AccountCommand cmdAccount { get; private set; }

        /// <summary>The cloud toolbar in the toolbar area.</summary>
        internal ToolStrip CloudToolbar { get; private set; }

        partial void InitCloud()
        {
            FRCloudOptions.Instance.ResetBackendHostAndApiKey();
            foreach (XmlItem item in Config.Root.FindItem("Designer").FindItem("RecentCloudFiles").Items)
                CloudReportDictionary[item.GetProp("Name")] = item.GetProp("Id");
            cmdOpenViaCloud = new OpenViaCloudCommand(this);
            cmdAccount = new AccountCommand(this);

            MyRes res = new MyRes("Designer,Cloud");
            CloudToolbar = new ToolStrip { Dock = DockStyle.None, AutoSize = true, GripStyle = ToolStripGripStyle.Hidden };
            CloudToolbar.Items.Add(res.Get("Open"), null, (s, e) => cmdOpenViaCloud.Invoke());
            CloudToolbar.Items.Add(res.Get("OpenPrepared"), null, (s, e) => OpenPreparedFromCloud());
            CloudToolbar.Items.Add(res.Get("Save"), null, (s, e) => SaveToCloud(false));
            CloudToolbar.Items.Add(res.Get("SaveAs"), null, (s, e) => SaveToCloud(true));
            CloudToolbar.Items.Add(res.Get("SavePrepared"), null, (s, e) => SavePreparedToCloud());
            CloudToolbar.Items.Add(res.Get("BrowserPreview"), null, (s, e) =>
            {
                if (!string.IsNullOrEmpty(Report?.CloudFileInfo.FileId))
                    CloudCommands.PreviewReport(Report);
            });
            CloudToolbar.Items.Add(res.Get("DataSource"), null, (s, e) => AddCloudConnection());
            ToolStripDropDownButton upload = new ToolStripDropDownButton(res.Get("UploadConnection"));
            upload.DropDownOpening += (s, e) =>
            {
                upload.DropDownItems.Clear();
                if (Report != null)
                    foreach (DataConnectionBase c in Report.Dictionary.Connections.ToList())
                        upload.DropDownItems.Add(c.Name, null, (s2, e2) => CloudCommands.UploadDataConnection(c));
            };
            upload.DropDownItems.Add("");
            CloudToolbar.Items.Add(upload);
            ToolStripDropDownButton recent = new ToolStripDropDownButton(res.Get("Recent"));
            recent.DropDownOpening += (s, e) =>
            {
                recent.DropDownItems.Clear();
                foreach (string name in CloudReportDictionary.Keys.ToList())
                    recent.DropDownItems.Add(name, null, (s2, e2) => OpenRecentCloudFileCommand.OpenFile(this, s2, e2));
            };
            recent.DropDownItems.Add("");
            CloudToolbar.Items.Add(recent);
            CloudToolbar.Items.Add(res.Get("Account"), null, (s, e) =>
            {
                if (cmdAccount.Enabled)
                    cmdAccount.Invoke();
            });
            ToolbarArea.Controls.Add(CloudToolbar);
        }

        /// <summary>Opens a prepared report from the cloud in the preview.</summary>
        private void OpenPreparedFromCloud()
        {
            Stream stream = CloudCommands.LoadPreviewFile();
            if (stream == null)
                return;
            Report prepared = new Report();
            stream.Position = 0;
            prepared.LoadPrepared(stream);
            prepared.ShowPrepared();
        }

        /// <summary>Saves the report over its cloud copy, or (saveAs, or none yet) as a new cloud file.</summary>
        private void SaveToCloud(bool saveAs)
        {
            if (Report == null)
                return;
            if (!saveAs && !string.IsNullOrEmpty(Report.CloudFileInfo.FileId) && OpenViaCloudCommand.CloudInstance != null)
            {
                if (CloudCommands.Resave(Report))
                {
                    // a report deleted in the cloud was uploaded anew: its new id is kept
                    Report.CloudFileInfo.FileId = OpenViaCloudCommand.CloudInstance.FileId;
                    OpenViaCloudCommand.CloudInstance.EditedTime = FileManager.GetFile(Report.CloudFileInfo.FileId).EditedTime;
                }
                return;
            }
            FileVM file = CloudCommands.SaveReportFile(Report);
            if (file == null)
                return;
            MemoryStream saved = new MemoryStream();
            Report.Save(saved);
            Report.CloudFileInfo.FileId = file.Id;
            OpenViaCloudCommand.CloudInstance = new OpeningInstance(saved, file.Name, file.Id, null, file.EditedTime);
            cmdRecentFiles.AddCloudReportToDict(file.Name, file.Id);
        }

        /// <summary>Prepares the report and saves the prepared report as a new cloud file.</summary>
        private void SavePreparedToCloud()
        {
            if (Report != null && Report.Prepare())
                CloudCommands.SavePreviewFile(Report);
        }

        /// <summary>Adds a connection to a cloud data source to the report's dictionary.</summary>
        private void AddCloudConnection()
        {
            if (Report == null)
                return;
            DataConnectionBase connection = CloudCommands.GetDataConnection();
            if (connection == null)
                return;
            Report.Dictionary.Connections.Add(connection);
            SetModified(this, "AddData");
        }
    }
}
