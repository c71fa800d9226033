// Stand-in for the missing report engine (Windows Forms side): exports the prepared pages to one
// picture, drawn with GDI+: the pages one below the other on white, at the resolution asked
// (96 dots per inch is the page's own size) times the zoom.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using FastReport.Preview;

namespace FastReport.Export.Image
{
    /// <summary>The picture formats of the image export.</summary>
    public enum ImageExportFormat { Bmp, Png, Jpeg, Gif, Tiff }

    public partial class ImageExport : ExportBase
    {
        public ImageExportFormat ImageFormat { get; set; } = ImageExportFormat.Jpeg;

        /// <summary>Dots per inch.</summary>
        public int Resolution { get; set; } = 96;

        protected override void Write(PreparedPages pages, Stream stream)
        {
            if (pages.Count == 0)
                throw new InvalidOperationException("No pages to export");
            float scale = Resolution / 96f * Zoom;
            int width = (int)Math.Ceiling(pages.Max(p => p.WidthInPixels) * scale);
            int height = (int)Math.Ceiling(pages.Sum(p => p.HeightInPixels) * scale);
            using (Bitmap bitmap = new Bitmap(width, height))
            {
                bitmap.SetResolution(Resolution, Resolution);
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    foreach (PreparedPage page in pages)
                    {
                        page.Draw(g, scale);
                        g.TranslateTransform(0, page.HeightInPixels * scale);
                    }
                }
                bitmap.Save(stream, Format);
            }
        }

        private System.Drawing.Imaging.ImageFormat Format
        {
            get
            {
                switch (ImageFormat)
                {
                    case ImageExportFormat.Bmp: return System.Drawing.Imaging.ImageFormat.Bmp;
                    case ImageExportFormat.Png: return System.Drawing.Imaging.ImageFormat.Png;
                    case ImageExportFormat.Gif: return System.Drawing.Imaging.ImageFormat.Gif;
                    case ImageExportFormat.Tiff: return System.Drawing.Imaging.ImageFormat.Tiff;
                    default: return System.Drawing.Imaging.ImageFormat.Jpeg;
                }
            }
        }
    }
}
