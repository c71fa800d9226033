/*
 * Renders a report component into a PNG bitmap and stores it in the export's zip package under a
 * name taken from a hash of its pixels. SaveImage draws the component and calls ComputeBitmapHash.
 * It then replaces the fileName field with that hash, keeping the directory and extension already
 * held there. The image is added only when no entry with that name exists, so identical renderings
 * share one stored part. After SaveImage runs, FileName returns the hash-based name.
 */
namespace ImageExportResources {
    using System;
    using System.Runtime.CompilerServices;
    using EmbeddedFiles;
    using StringLiterals;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.Runtime.InteropServices;
    using System.IO;
    using FastReport;
    using FastReport.Export;
    using FastReport.Export.OoXML;
    using FastReport.Utils;

    internal class ComponentImageFile : EmbeddedFileBase {
        /// <summary>
        /// Path of the image part, set by the constructor or SetFileName; SaveImage takes its
        /// directory and extension from it, so it must be set beforehand.
        /// </summary>
        private string fileName;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal ComponentImageFile(string fileName) {
            this.fileName = fileName;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ContentType() {
            return StringTable.iT92UD3y1y5(359582);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string FileExtension() {
            throw new System.Exception(StringTable.iT92UD3y1y5(359732));
        }

        public override string FileName {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.fileName; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SetFileName(string value) {
            this.fileName = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal string ComputeBitmapHash(Bitmap bitmap) {
            // Reads Width times Height 32-bit values from Scan0; for example, a 300 by 150 bitmap
            // gives 45000 ints and then 180000 bytes to hash.
            int pixelCount = bitmap.Width * bitmap.Height;
            int[] pixels = new int[pixelCount];
            BitmapData bitmapData = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, bitmap.PixelFormat);
            IntPtr scan0 = bitmapData.Scan0;
            Marshal.Copy(scan0, pixels, 0, pixelCount);
            bitmap.UnlockBits(bitmapData);
            byte[] bytes = new byte[pixels.Length * 4];
            Buffer.BlockCopy(pixels, 0, bytes, 0, bytes.Length);
            return Crypter.ComputeHash(bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void SaveImage(ReportComponentBase component, OOExportBase export, bool drawBackgroundOnly) {
            // The cast requires a Word2007Export. With PrintOptimized the image is drawn at three
            // times size, so a 100 by 50 component yields a 300 by 150 bitmap.
            float scale = ((Word2007Export)export).PrintOptimized ? (float)3 : 1;
            ImageFormat imageFormat = ImageFormat.Png;
            using (Bitmap bitmap = new Bitmap((int)System.Math.Round(component.Width * scale), (int)System.Math.Round(component.Height * scale))) {
                using (Graphics graphics = Graphics.FromImage(bitmap)) {
                    using (GraphicCache graphicCache = new GraphicCache()) {
                        // Shifts drawing so that the component's absolute top-left corner falls on
                        // the bitmap origin, keeping its output inside the bitmap.
                        graphics.TranslateTransform(-component.AbsLeft * scale, -component.AbsTop * scale);
                        if (drawBackgroundOnly) {
                            component.DrawBackground(new FRPaintEventArgs(graphics, scale, scale, graphicCache));
                        } else {
                            component.Draw(new FRPaintEventArgs(graphics, scale, scale, graphicCache));
                        }
                        // The hash is taken after drawing, so equal renderings produce equal
                        // names.
                        string name = ComputeBitmapHash(bitmap);
                        this.fileName = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(this.fileName), name + System.IO.Path.GetExtension(this.fileName)).Replace(StringTable.iT92UD3y1y5(55802), StringTable.iT92UD3y1y5(7108));
                        // An existing entry is left as is, and fileName still names that shared
                        // part.
                        if (!export.GetZip().FileExists(this.fileName)) {
                            System.IO.MemoryStream stream = new System.IO.MemoryStream();
                            bitmap.Save(stream, imageFormat);
                            stream.Position = 0;
                            export.GetZip().AddStream(ExportUtils.GetPartName(this.fileName), stream);
                        }
                    }
                }
            }
        }

    }
}
