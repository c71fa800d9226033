/*
 * Font style bit flags that combine; Bold | Italic equals 3.
 */
using System;

namespace System.Drawing
{
    [Flags]
    public enum FontStyle 
    {
        Regular = 0,
        Bold = 1,
        Italic = 2,
        Underline = 4,
        Strikeout = 8
    }
}
