/*
 * Pixel offset settings with explicit values, from Invalid at -1 to Half at 4.
 */
using System;

namespace System.Drawing.Drawing2D
{
    public enum PixelOffsetMode
    {
        Default = 0,
        Half = 4,
        HighQuality = 2,
        HighSpeed = 1,
        Invalid = -1,
        None = 3,
    }
}
