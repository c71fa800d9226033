using System.Windows.Forms;

namespace r90IZ3klbqTSpSjTDNd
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
