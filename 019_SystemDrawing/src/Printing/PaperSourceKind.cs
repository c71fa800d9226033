namespace System.Drawing.Printing
{
    /// <summary>
    /// Paper trays, numbered as the Windows DMBIN_* constants.
    /// </summary>
    public enum PaperSourceKind
    {
        AutomaticFeed = 7,
        FormSource = 15
    }
}
