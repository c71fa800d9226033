/*
 * Event data carrying one FileEntry, set once in the constructor and read-only afterwards.
 */
using System;

namespace FastReport.Cloud.FastReport.ListViewCloud
{
    internal class FileSeclectedEventArgs : EventArgs
    {
        public FileEntry File { get; }

        public FileSeclectedEventArgs(FileEntry selectedFile)
        {
            File = selectedFile;
        }
    }
}
