/*
 * Renders a report component into a PNG image and adds it to an XPS export package. SaveImage
 * takes a number from the export's picture counter, builds a file name from it, draws the
 * component into a bitmap of the component's size and stores the PNG under that name. FileName
 * then returns the same name and is null until SaveImage has run.
 */
namespace ReportExport.Xps
{
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using FastReport;
    using FastReport.Export;
    using FastReport.Export.OoXML;
    using FastReport.Utils;

    internal class ComponentPicture : EmbeddedFileBase
    {
        #region Private Fields

        /// <summary>
        /// Holds the component passed to the constructor, though SaveImage draws its own c argument
        /// instead.
        /// </summary>
        private ReportComponentBase component;
        private string fileName;

        #endregion Private Fields

        #region Public Constructors

        public ComponentPicture(ReportComponentBase cparent)
        {
            component = cparent;
        }

        #endregion Public Constructors

        #region Public Methods

        public override string GetExportKey()
        {
            return StringLiterals.StringTable.GetString(410194);
        }

        public override string GetSourceKey()
        {
            return null;
        }

        #endregion Public Methods

        #region Public Properties

        public override string FileName
        {
            /// <summary>
            /// Gets the name of the file that contains image data.
            /// </summary>
            get
            {
                return fileName;
            }
        }

        #endregion Public Properties

        #region Internal Methods

        /// <summary>
        /// Returns the same file name it stores, so a later read of FileName matches the part that
        /// was added.
        /// </summary>
        internal string SaveImage(XPSExport export, ReportComponentBase c, bool clearBkgroundBeforeDraw)
        {
            export.picturesCount++;
            // The counter is raised first, so its value in the name tells apart pictures of
            // components that share a name.
            fileName = StringLiterals.StringTable.GetString(410314) + c.Name + StringLiterals.StringTable.GetString(6184) + export.picturesCount + StringLiterals.StringTable.GetString(85778);
            // The bitmap size rounds the component's width and height, so 100.6 by 40.4 gives 101
            // by 40.
            using (Image image = new Bitmap((int)System.Math.Round(c.Width), (int)System.Math.Round(c.Height)))
            {
                using (System.Drawing.Graphics newG = System.Drawing.Graphics.FromImage(image))
                {
                    using (GraphicCache cache = new GraphicCache())
                    {
                        // Shifts drawing so that the component's absolute top-left corner lands at
                        // the bitmap origin.
                        newG.TranslateTransform(-c.AbsLeft, -c.AbsTop);
                        if (clearBkgroundBeforeDraw)
                        {
                            newG.Clear(Color.Transparent);
                        }

                        // Uses scale 1 in both directions, so one unit of component size is one
                        // pixel.
                        c.Draw(new FRPaintEventArgs(newG, 1f, 1f, cache));
                        MemoryStream imgStream = new MemoryStream();
                        image.Save(imgStream, ImageFormat.Png);
                        imgStream.Position = 0;
                        export.GetPackage().AddStream(ExportUtils.GetPartName(fileName), imgStream);
                    }
                }
            }

            return fileName;
        }

        #endregion Internal Methods
    }
}
