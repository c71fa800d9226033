// Stand-in for the missing report designer: its settings (kept in an XML file in the user's
// application data folder) and its default open, save and preview actions.
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using FastReport.Design;

namespace FastReport.Utils
{
    public static partial class Config
    {
        private static XmlItem root;

        /// <summary>The folder of the designer's settings and auto-saved reports.</summary>
        public static string Folder { get; set; } =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ReportDesigner");

        private static string SettingsFile => Path.Combine(Folder, "settings.xml");

        /// <summary>The settings tree, read from the settings file the first time it is asked for.</summary>
        public static XmlItem Root
        {
            get
            {
                if (root == null)
                {
                    root = new XmlItem { Name = "Config" };
                    if (File.Exists(SettingsFile))
                    {
                        XmlDocument doc = new XmlDocument();
                        doc.Load(SettingsFile);
                        root = XmlItem.Read(doc.DocumentElement);
                    }
                }
                return root;
            }
        }

        /// <summary>Writes the settings tree to its file.</summary>
        public static void SaveConfig()
        {
            Directory.CreateDirectory(Folder);
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(Root.Write(doc));
            doc.Save(SettingsFile);
        }

        public static DesignerSettings DesignerSettings { get; } = new DesignerSettings();

        public static ReportSettings ReportSettings { get; } = new ReportSettings();

        public static bool WelcomeEnabled { get; set; } = true;

        public static string AutoSaveFolder => Path.Combine(Folder, "AutoSave");

        /// <summary>The auto-saved copy of the report being designed.</summary>
        public static string AutoSaveFile => Path.Combine(AutoSaveFolder, "autosave.frx");

        /// <summary>The file that keeps the real file name of the auto-saved report.</summary>
        public static string AutoSaveFileName => Path.Combine(AutoSaveFolder, "autosave.txt");
    }

    public class ReportSettings
    {
        public bool ShowProgress { get; set; } = true;
    }

    /// <summary>The designer's settings and its open, save and preview actions.</summary>
    public partial class DesignerSettings
    {
        /// <summary>The start of the designer window's title; empty gives the default one.</summary>
        public string Text { get; set; } = "";

        private const string Filter = "Report (*.frx)|*.frx";

        /// <summary>A report was loaded or made new; nothing more to do in the stand-in.</summary>
        public void OnReportLoaded(object sender, ReportLoadedEventArgs e) { }

        /// <summary>Asks which report file to open.</summary>
        public void ShowOpenDialog(Design.Designer designer, OpenSaveDialogEventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog { Filter = Filter })
            {
                e.Cancel = dialog.ShowDialog() != DialogResult.OK;
                e.FileName = dialog.FileName;
            }
        }

        /// <summary>Opens a report file.</summary>
        public void OpenReport(Design.Designer designer, OpenSaveReportEventArgs e) => e.Report.Load(e.FileName);

        /// <summary>Asks where to save the report.</summary>
        public void ShowSaveDialog(Design.Designer designer, OpenSaveDialogEventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog { Filter = Filter, FileName = e.FileName })
            {
                e.Cancel = dialog.ShowDialog() != DialogResult.OK;
                e.FileName = dialog.FileName;
            }
        }

        /// <summary>Saves the report to a file.</summary>
        public void SaveReport(Design.Designer designer, OpenSaveReportEventArgs e) => e.Report.Save(e.FileName);

        /// <summary>Shows a report the designer prepared.</summary>
        public void PreviewReport(Report report, EventArgs e) => report.ShowPrepared();
    }
}
