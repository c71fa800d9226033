// Stand-in for the missing report designer: the plugin contract of the parts that plug into the
// designer, the designer form's contract, and the event data of opening and saving reports.
using System;
using System.Collections.Generic;

namespace FastReport.Design
{
    /// <summary>A part of the designer that follows the report and the selection.</summary>
    public interface IDesignerPlugin
    {
        void SelectionChanged();
        void UpdateContent();
        void Lock();
        void Unlock();
        void Localize();
        void UpdateUIStyle();
        void SaveState();
        void RestoreState();
    }

    /// <summary>A window that hosts a designer.</summary>
    public interface IDesignerForm
    {
        Designer Designer { get; }
    }

    /// <summary>The plugins of a designer: tool windows and page designers.</summary>
    public class PluginCollection : List<IDesignerPlugin>
    {
        public PluginCollection(Designer designer) { Designer = designer; }

        public Designer Designer { get; }

        /// <summary>Adds a plugin.</summary>
        public void AddPlugin(IDesignerPlugin plugin) => Add(plugin);

        /// <summary>The plugin at an index.</summary>
        public IDesignerPlugin GetPlugin(int index) => this[index];

        /// <summary>Refreshes every plugin's content.</summary>
        public void UpdateContent() => ForEach(p => p.UpdateContent());

        /// <summary>Reloads every plugin's texts and content.</summary>
        public void Localize() => ForEach(p => { p.Localize(); p.UpdateContent(); });

        /// <summary>Applies the designer's style to every plugin.</summary>
        public void UpdateUIStyle() => ForEach(p => p.UpdateUIStyle());
    }

    /// <summary>Data of the open and save file dialogs.</summary>
    public class OpenSaveDialogEventArgs : EventArgs
    {
        public OpenSaveDialogEventArgs(Designer designer) { Designer = designer; }

        public Designer Designer { get; }
        public string FileName { get; set; } = "";
        public bool Cancel { get; set; }

        /// <summary>Extra data a custom dialog hands on to the open or save.</summary>
        public object Data { get; set; }

        /// <summary>Whether the file is kept somewhere other than a local file (the stand-in has only local files).</summary>
        public bool IsPlugin() => false;
    }

    /// <summary>Data of opening or saving a report file.</summary>
    public class OpenSaveReportEventArgs : EventArgs
    {
        public OpenSaveReportEventArgs(Report report, string fileName, object data, bool isPlugin)
        {
            Report = report;
            FileName = fileName;
            Data = data;
            IsPlugin = isPlugin;
        }

        public Report Report { get; }
        public string FileName { get; }
        public object Data { get; }
        public bool IsPlugin { get; }
    }

    public class ReportLoadedEventArgs : EventArgs
    {
        public ReportLoadedEventArgs(Report report) { Report = report; }
        public Report Report { get; }
    }
}
