/*
 * Represents an embedded-file entry that carries a URL rather than content. ContentType and
 * FileName come from fixed StringTable lookups, and URL returns the constructor argument
 * unchanged.
 */
namespace UrlExportResources {
    using System;
    using System.Runtime.CompilerServices;
    using EmbeddedFiles;
    using StringLiterals;
    using FastReport.Export;
    using FastReport.Export.OoXML;

    internal class UrlResourceFile : EmbeddedFileBase {
        private string url;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UrlResourceFile(string url) {
            this.url = url;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ContentType() {
            return StringTable.iT92UD3y1y5(375956);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string FileExtension() {
            throw new System.Exception(StringTable.iT92UD3y1y5(359732));
        }

        /// <summary>
        /// The name does not depend on the URL, so it is the same for every instance.
        /// </summary>
        public override string FileName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return StringTable.iT92UD3y1y5(376114); }
        }

        public string URL {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.url; }
        }

    }
}
