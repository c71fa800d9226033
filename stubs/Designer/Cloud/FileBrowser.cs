// The cloud file browser's own pieces missing from the first commit: its modes, the current files
// mode, its list entries, the opened file and its list view; written from ListViewCloudForm and
// the cloud commands.
using System;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace FastReport.Cloud.FastReport.ListViewCloud.Modes
{
    /// <summary>Which store the browser works on: templates (.frx) or prepared reports (.fpx).</summary>
    internal enum CloudFilesMode
    {
        Templates,
        Reports
    }

    internal enum FormOpenMode
    {
        OpenMode,
        SaveMode
    }
}

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    /// <summary>The store the cloud dialogs work on now.</summary>
    internal static class FilesModeItem
    {
        public static Modes.CloudFilesMode FilesMode { get; set; }

        /// <summary>The file extension of the current store, e.g. ".frx".</summary>
        public static new string ToString()
        {
            return FilesMode == Modes.CloudFilesMode.Reports ? ".fpx" : ".frx";
        }
    }

    /// <summary>A file or folder shown in the browser's list.</summary>
    internal class FileEntry
    {
        internal const string DirectoryType = "File Directory";

        public string FileName { get; set; }
        public string DateModified { get; set; }
        public int Size { get; set; }
        public string Id { get; set; }
        public string FileType { get; private set; }
        public FileEntry Parent { get; private set; }
        public bool IsDirectory => FileType == DirectoryType;

        public static FileEntry CreateEmptyDirectory(string name, FileEntry parent)
        {
            return new FileEntry { FileName = name, FileType = DirectoryType, Parent = parent };
        }

        public static FileEntry CreateFile(string name, string dateModified, int size, FileEntry parent)
        {
            return new FileEntry { FileName = name, DateModified = dateModified, Size = size, FileType = FilesModeItem.ToString().TrimStart('.').ToUpper(), Parent = parent };
        }
    }

    /// <summary>A file downloaded from the cloud with what a later resave needs to know of it.</summary>
    internal class OpeningInstance
    {
        public Stream ReportStream { get; }
        public string ReportName { get; }
        public string FileId { get; set; }
        public string FolderId { get; }
        public DateTime EditedTime { get; set; }

        /// <param name="dateModified">The file's edit time as the list shows it (current culture).</param>
        public OpeningInstance(Stream reportStream, string reportName, string dateModified, string fileId, string folderId)
            : this(reportStream, reportName, fileId, folderId, DateTime.Parse(dateModified, CultureInfo.CurrentCulture))
        {
        }

        public OpeningInstance(Stream reportStream, string reportName, string fileId, string folderId, DateTime editedTime)
        {
            ReportStream = reportStream;
            ReportName = reportName;
            FileId = fileId;
            FolderId = folderId;
            EditedTime = editedTime;
        }
    }

    /// <summary>Where a scroll bar stands: its range, the visible part and the position.</summary>
    internal struct SCROLLINFO
    {
        public int nMin;
        public int nMax;
        public int nPage;
        public int nPos;
    }

    /// <summary>A list view that tells when it is scrolled and where its vertical scroll bar stands.</summary>
    internal class ExtListView : ListView
    {
        private const int WM_VSCROLL = 0x115;
        private const int WM_MOUSEWHEEL = 0x20A;
        private ScrollBar vScroll;

        public event EventHandler Scroll;

        protected virtual void OnScroll(EventArgs e)
        {
            Scroll?.Invoke(this, e);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            // the list's own scroll bar, where the toolkit draws it as a child control
            if (e.Control is VScrollBar bar)
            {
                vScroll = bar;
                bar.ValueChanged += (s, a) => OnScroll(EventArgs.Empty);
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (m.Msg == WM_VSCROLL || m.Msg == WM_MOUSEWHEEL)
                OnScroll(EventArgs.Empty);
        }

        /// <summary>The vertical (or, with horizontal true, horizontal) scroll state in rows.</summary>
        public SCROLLINFO GetFullScrollInfo(bool horizontal)
        {
            SCROLLINFO info = new SCROLLINFO();
            if (!horizontal && vScroll != null)
            {
                info.nMin = vScroll.Minimum;
                info.nMax = vScroll.Maximum;
                info.nPage = vScroll.LargeChange;
                info.nPos = vScroll.Value;
                return info;
            }
            int rowHeight = Items.Count > 0 ? Math.Max(1, Items[0].Bounds.Height) : 1;
            info.nMax = Items.Count - 1;
            info.nPage = Math.Max(1, ClientSize.Height / rowHeight);
            info.nPos = TopItem != null ? TopItem.Index : 0;
            return info;
        }
    }
}
