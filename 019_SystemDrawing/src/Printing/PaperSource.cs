/*
 * A read-only pair of tray kind and display name, both fixed by the constructor.
 */
namespace System.Drawing.Printing
{
    /// <summary>
    /// A paper tray.
    /// </summary>
    public class PaperSource
    {
        public PaperSource(PaperSourceKind kind, string name)
        {
            Kind = kind;
            SourceName = name;
        }

        public PaperSourceKind Kind { get; }

        public string SourceName { get; }
    }
}
