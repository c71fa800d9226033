/*
 * Rounds a value to the nearest snapSize multiple, e.g. 13 with step 4 gives 12; a zero step
 * returns the value unchanged.
 */
using System;

namespace FastReport.Design
{
    internal static class DesignMixins
    {
        internal static float Snap(this float value, float snapSize, float add = 0)
        {
            return snapSize != 0 ? ((int) Math.Round((value / snapSize) + add)) * snapSize : value;
        }
    }
}
