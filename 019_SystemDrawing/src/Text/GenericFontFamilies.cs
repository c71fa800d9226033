/*
 * Names the three generic kinds of font family: serif, sans-serif and monospace.
 */
namespace System.Drawing.Text
{
    public enum GenericFontFamilies
    {
        Serif = 0,
        SansSerif = 1,
        Monospace = 2
    }
}
