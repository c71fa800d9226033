namespace System.Drawing.Printing
{
    /// <summary>
    /// A sheet size; Width and Height are in hundredths of an inch.
    /// </summary>
    public class PaperSize
    {
        public PaperSize(PaperKind kind, string name, int width, int height)
        {
            Kind = kind;
            PaperName = name;
            Width = width;
            Height = height;
        }

        public PaperKind Kind { get; }

        public string PaperName { get; }

        public int Width { get; }

        public int Height { get; }
    }
}
