// Stand-in for the missing designer's localization and image resources. The product's language
// file is not here: a text is the last part of its key. Images are blank placeholders.
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Utils
{
    public static partial class Res
    {
        private static readonly Dictionary<int, Bitmap> images = new Dictionary<int, Bitmap>();

        /// <summary>The text of a key such as "Designer,Menu,File": here its last part.</summary>
        public static string Get(string id)
        {
            if (string.IsNullOrEmpty(id))
                return "";
            return id.Substring(id.LastIndexOf(',') + 1);
        }

        /// <summary>The image of an index: a blank 16x16 placeholder, one per index.</summary>
        public static Bitmap GetImage(int index)
        {
            if (!images.TryGetValue(index, out Bitmap b))
                images[index] = b = new Bitmap(16, 16);
            return b;
        }

        /// <summary>The image of an index for a screen resolution.</summary>
        public static Bitmap GetImage(int index, int dpi) => GetImage(index);

        public static Icon GetIcon(int index) => Icon.FromHandle(GetImage(index).GetHicon());

        /// <summary>An image list whose images are the placeholders.</summary>
        public static ImageList GetImages()
        {
            ImageList list = new ImageList();
            for (int i = 0; i < 16; i++)
                list.Images.Add(GetImage(i));
            return list;
        }
    }

    /// <summary>Texts of one section of the language file.</summary>
    public class MyRes
    {
        private readonly string category;

        public MyRes(string category) { this.category = category; }

        /// <summary>The text of a key of this section; an empty key is the section's own text.</summary>
        public string Get(string id) => Res.Get(id == "" ? category : category + "," + id);
    }
}
