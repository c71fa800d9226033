/*
 * Holds an image's offset, name, path, width and height as public fields with no behavior.
 */
using System.Windows.Forms;

namespace EmbeddedImages
{
    internal class EmbeddedImage
    {
		public long Offset;
		public string Name;
		public string Path;
		public int Width;
		public int Height;
    }
}
