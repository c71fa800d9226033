/*
 * Reads TrueType glyph outlines from font data in unmanaged memory and turns them into GDI+ paths.
 * An override given the font pointer stores a glyph table pointer, and both reading methods start
 * from it. One lists the glyph indices a composite glyph refers to. The other decodes a simple
 * glyph's contour ends, flags and delta-coded coordinates into GlyphPoint entries, then walks them
 * to add lines and cubic Bezier curves. Sixteen-bit fields copied out of the table go through
 * SwapInt16 or uYTFMfyEj before use.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace GlyphOutline
{
    class GlyphReader : FontTableReaders.GlyphSource
    {
        /// <summary>
        /// Base pointer that both GetComponentIndices and BuildGlyphPath read from; it stays zero
        /// until the override below has run.
        /// </summary>
        private IntPtr glyphTable;

        public GlyphReader(FontTableReaders.GlyphSource src):base(src)
        {
        }

        internal override void __n401ad7fe6030ccba381689f4(IntPtr fontPtr)
        {
            // Must run before either reading method, since each one passes glyphTable to wu as its
            // starting point.
            glyphTable = wu(fontPtr, (int)tableEntry.QCCnBymUW);
        }

        /// <summary>
        /// Returns an empty list for simple glyphs (contour count zero or more). A composite glyph
        /// gives one index per component record, in file order, so an index used twice is listed
        /// twice.
        /// </summary>
        internal ArrayList GetComponentIndices(int glyphIndex, int fontIndex)
        {
            ArrayList result = new ArrayList();
            IntPtr offset = wu(glyphTable, glyphIndex);
            GlyphHeader glyf = (GlyphHeader)Marshal.PtrToStructure(offset, typeof(GlyphHeader));
            glyf.ContourCount = SwapInt16(glyf.ContourCount);
            glyf.XMin = SwapInt16(glyf.XMin);
            glyf.YMin = SwapInt16(glyf.YMin);
            glyf.XMax = SwapInt16(glyf.XMax);
            glyf.YMax = SwapInt16(glyf.YMax);

            // In the TrueType glyf format, a negative contour count marks a composite glyph whose
            // component records follow the header.
            if (glyf.ContourCount < 0) // composite glyph
            {
                // Marshal.SizeOf on the explicit, packed GlyphHeader is 10 bytes: five shorts at
                // offsets 0 to 8.
                IntPtr ptr = wu(offset, Marshal.SizeOf(glyf));
                CompositeComponent c;
                do
                {
                    c = (CompositeComponent)Marshal.PtrToStructure(ptr, typeof(CompositeComponent));
                    c.Flags = uYTFMfyEj(c.Flags);
                    c.GlyphIndex = uYTFMfyEj(c.GlyphIndex);
                    result.Add(c.GlyphIndex);

                    ptr = wu(ptr, Marshal.SizeOf(c));
                    // Flag bit 1 (Arg1And2AreWords) means the two placement arguments take 2 bytes
                    // each, so 4 bytes are skipped; otherwise they are single bytes, so 2 are
                    // skipped.
                    if ((c.Flags & 1) != 0)
                    {
                        ptr = wu(ptr, 4);
                    }
                    else
                    {
                        ptr = wu(ptr, 2);
                    }

                    // Transform data follows the arguments: one 2-byte scale, separate x and y
                    // scales (4 bytes), or a 2x2 matrix (8 bytes). Only one of these is skipped,
                    // in that order of precedence.
                    if ((c.Flags & (ushort)CompositeGlyphFlags.WeHaveAScale) != 0)
                    {
                        ptr = wu(ptr, 2);
                    }
                    else if ((c.Flags & 0x40) != 0)
                    {
                        ptr = wu(ptr, 4);
                    }
                    else if ((c.Flags & 0x80) != 0)
                    {
                        ptr = wu(ptr, 8);
                    }
                }
                while ((c.Flags & 0x20) != 0);

                if ((c.Flags & 0x100) != 0)
                {
                    ushort numVars = uYTFMfyEj((ushort)Marshal.PtrToStructure(ptr, typeof(ushort)));
                    ptr = wu(ptr, 2 + numVars);
                }
            }

            return result;
        }

        private IntPtr ReadByte(IntPtr src, out byte dst)
        {
            dst = Marshal.ReadByte(src);
            return wu(src, 1);
        }

        /// <summary>
        /// Decodes only the simple-glyph layout. The unswapped header goes back through glyf, and
        /// coordinates are divided by EmSize, offset, and flipped in y against offset.Y.
        /// </summary>
        internal GraphicsPath BuildGlyphPath(int glyphIndex, int fontIndex, float EmSize, Point offset, out GlyphHeader glyf)
        {
            IntPtr ptr = wu(glyphTable, glyphIndex);
            glyf = (GlyphHeader)Marshal.PtrToStructure(ptr, typeof(GlyphHeader));
            glyf.ContourCount = SwapInt16(glyf.ContourCount);
            glyf.XMin = SwapInt16(glyf.XMin);
            glyf.YMin = SwapInt16(glyf.YMin);
            glyf.XMax = SwapInt16(glyf.XMax);
            glyf.YMax = SwapInt16(glyf.YMax);

            // read glyph description
            ushort i;
            // Holds each contour's last point index. For example, ends {3, 7} give 8 points, and
            // points 3 and 7 close their contours.
            ushort[] branch_on = new ushort[glyf.ContourCount];
            IntPtr start = wu(ptr, Marshal.SizeOf(glyf));
            for (int j = 0; j < branch_on.Length; j++)
            {
                branch_on[j] = uYTFMfyEj((ushort)Marshal.PtrToStructure(start, typeof(ushort)));
                start = wu(start, 2);
            }
            // skip instructions
            i = uYTFMfyEj((ushort)Marshal.PtrToStructure(start, typeof(ushort))); // instruction length
            // The instruction bytes are not needed for the outline, so start jumps over the 2-byte
            // length plus that many bytes.
            start = wu(start, 2 + i);

            // create "annotated" array of points
            int num_points = branch_on[branch_on.Length - 1] + 1;
            byte[] orig = new byte[num_points];
            GlyphPoint[] pt = new GlyphPoint[num_points];

            byte rr = 0;
            byte packed = 0;
            // read flags
            for (int j = 0; j < num_points; j++)
            {
                // Repeat handling. A flag byte 0x09 (OnCurve with Repeat) followed by a count of 3
                // gives points j..j+3 the same flag. rr counts the three copies down, and the next
                // point reads a fresh byte.
                if (rr > 0)
                {
                    orig[j] = packed;
                    rr--;
                }
                else
                {
                    start = ReadByte(start, out orig[j]);
                    if ((orig[j] & (uint)SimpleGlyphFlags.Repeat) != 0)
                    {
                        start = ReadByte(start, out rr);
                        packed = orig[j];
                    }
                }
                pt[j] = new GlyphPoint();
                pt[j].OnCurve = ((orig[j] & (uint)SimpleGlyphFlags.OnCurve) != 0);
            }

            for (int j = 0; j < branch_on.Length; j++)
            {
                pt[branch_on[j]].IsContourEnd = true;
            }

            // set point coordinates.
            // on PC representation point is usualy stored as pair of shorts,
            // but in font file same coordinate stores as byte if
            // the abs(this coordinate - prev) < 255

            // x coordinates
            short next = 0;
            for (int j = 0; j < num_points; j++)
            {
                bool next_in_byte = ((orig[j] & (uint)SimpleGlyphFlags.XIsSameOrPositive) != 0);
                // With XShortVector set, one unsigned byte follows, and bit 16 gives its sign (set
                // means positive). With it clear, bit 16 means x repeats the previous value and no
                // bytes are read; otherwise a 2-byte signed delta is read.
                if ((orig[j] & (uint)SimpleGlyphFlags.XShortVector) != 0)
                {
                    byte val = Marshal.ReadByte(start);
                    start = wu(start, 1);
                    // Deltas add up in next. For example, previous x 100 and a negative short byte
                    // 20 give 80.
                    next += (short)(next_in_byte ? val : -val);
                }
                else
                {
                    if (!next_in_byte)
                    {
                        next += SwapInt16(Marshal.ReadInt16(start));
                        start = wu(start, 2);
                    }
                }
                // Scales font units by EmSize, so with EmSize 2048, x 1024 becomes 0.5.
                pt[j].X = (float)next / EmSize;
            }

            // y coordinates
            next = 0;
            for (int j = 0; j < num_points; j++)
            {
                // Same scheme as x, using YShortVector and bit 32, read from the bytes that follow
                // all x data.
                bool next_in_byte = ((orig[j] & (uint)SimpleGlyphFlags.YIsSame) != 0);
                if ((orig[j] & (uint)SimpleGlyphFlags.YShortVector) != 0)
                {
                    byte val = Marshal.ReadByte(start);
                    start = wu(start, 1);
                    next += (short)(next_in_byte ? val : -val);
                }
                else
                {
                    if (!next_in_byte)
                    {
                        next += SwapInt16(Marshal.ReadInt16(start));
                        start = wu(start, 2);
                    }
                }
                pt[j].Y = (float)next / EmSize;
            }

            bool start_point = true;
            int m = 0;
            GraphicsPath path = new GraphicsPath(FillMode.Winding);
            PointF start_pt, cur_pt, next_pt, mid_pt;
            bool next_mid;

            {
                // Seeds cur_pt with the first point. Y is subtracted from offset.Y because font y
                // grows upward and GDI+ y grows downward.
                PointF p = pt[0].ToPointF();
                start_pt = new PointF(p.X + offset.X, offset.Y - pt[0].ToPointF().Y);
                cur_pt = start_pt;
                m = 0;
            }

            for (; m < pt.Length; m++)
            {
                // on-curve?
                bool cur_on = pt[m].OnCurve;

                // coords of next point
                if (m + 1 < pt.Length)
                {
                    PointF p1 = pt[m + 1].ToPointF();
                    next_pt = new PointF(p1.X + offset.X, offset.Y - pt[m + 1].ToPointF().Y);
                    next_mid = pt[m + 1].OnCurve;
                }
                else
                {
                    PointF p2 = pt[0].ToPointF();
                    next_pt = new PointF(p2.X + offset.X, offset.Y - pt[0].ToPointF().Y);
                    next_mid = pt[0].OnCurve;
                }

                // start of contour?
                if (start_point)
                {
                    path.StartFigure();
                    // A figure begins at cur_pt, which holds the first point of this contour. For
                    // later contours it is the next_pt carried over when the previous contour
                    // closed.
                    start_pt = cur_pt;
                    start_point = false;
                }

                // end of contour?
                if (pt[m].IsContourEnd)
                {
                    start_point = true;
                    PointF p3 = pt[m].ToPointF();
                    mid_pt = new PointF(p3.X + offset.X, offset.Y - pt[m].ToPointF().Y);
                    if (cur_on)
                    {
                        // Closes the contour back to its start point: a straight line from an
                        // on-curve point, or a curve that uses this off-curve point as its
                        // control.
                        path.AddLine(cur_pt, start_pt);
                    }
                    else
                    {
                        AddQuadraticBezier(path, cur_pt, mid_pt, start_pt, offset);
                    }
                    // Carries the first point of the following contour into cur_pt.
                    cur_pt = next_pt;
                }
                else
                {
                    if (cur_on)
                    {
                        // An on-curve point followed by an off-curve one draws nothing here.
                        // cur_pt stays put and becomes the start of the curve added on the next
                        // step.
                        if (next_mid)
                        {
                            path.AddLine(cur_pt, next_pt);
                            cur_pt = next_pt;
                        }
                    }
                    else
                    {
                        PointF p4 = pt[m].ToPointF();
                        mid_pt = new PointF(p4.X + offset.X, offset.Y - pt[m].ToPointF().Y);
                        if (next_mid)
                        {
                            AddQuadraticBezier(path, cur_pt, mid_pt, next_pt, offset);
                            cur_pt = next_pt;
                        }
                        else
                        {
                            // Two off-curve points in a row imply an on-curve point halfway
                            // between them, computed in font space and then offset and flipped.
                            // That midpoint ends this curve and starts the next one.
                            float x = (float)offset.X + (pt[m + 1].X - pt[m].X) / 2 + pt[m].X;
                            float y = (float)offset.Y - ((pt[m + 1].Y - pt[m].Y) / 2 + pt[m].Y);
                            next_pt = new PointF(x, y);
                            AddQuadraticBezier(path, cur_pt, mid_pt, next_pt, offset);
                            cur_pt = next_pt;
                        }
                    }
                }
            }

            return path;
        }

        /// <summary>
        /// Raises a quadratic curve to a cubic. Both cubic controls lie two-thirds of the way from
        /// each end toward mid. For example, start (0,0), mid (3,3), end (6,0) give controls (2,2)
        /// and (4,2).
        /// </summary>
        private void AddQuadraticBezier(GraphicsPath path, PointF start, PointF mid, PointF end, Point offset)
        {
            PointF p1 = start;
            p1.X = p1.X + 2.0f / 3 * (mid.X - p1.X);
            p1.Y = p1.Y + 2.0f / 3 * (mid.Y - p1.Y);
            PointF p2 = mid;
            p2.X = p2.X + (end.X - mid.X) / 3;
            p2.Y = p2.Y + (end.Y - mid.Y) / 3;
            path.AddBezier(start, p1, p2, end);
        }

        /// <summary>
        /// One decoded outline point in scaled font units. The offset and y flip are applied later,
        /// when the path is built.
        /// </summary>
        internal class GlyphPoint
        {
            public float X;
            public float Y;
            public bool OnCurve;
            public bool IsContourEnd;

            public PointF ToPointF()
            {
                return new System.Drawing.PointF(X, Y);
            }
        }

        /// <summary>
        /// Bit values of a simple glyph's per-point flag byte. The alias members share values 16
        /// and 32 with XIsSameOrPositive and YIsSame.
        /// </summary>
        public enum SimpleGlyphFlags // flags
        {
            OnCurve = 1,            // 1
            XShortVector = 2,         // 2 
            YShortVector = 4,         // 4
            Repeat = 8,        // 8
            XIsSameOrPositive = 16,       // 16 
            YIsSame = 32,
            XSameOrPositiveAlias = 16,
            YSameAlias = 32
        }

        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public struct GlyphHeader
        {
            [FieldOffset(0)] public short ContourCount;
            [FieldOffset(2)] public short XMin;
            [FieldOffset(4)] public short YMin;
            [FieldOffset(6)] public short XMax;
            [FieldOffset(8)] public short YMax;
        }

        public enum CompositeGlyphFlags
        {
            Arg1And2AreWords = 1,
            ArgsAreXyValues = 2,
            RoundXyToGrid = 4,
            WeHaveAScale = 8,
            UnusedFlag = 0x10,
            MoreComponents = 0x20,
            WeHaveAnXAndYScale = 0x40,
            WeHaveATwoByTwo = 0x80,
            WeHaveInstructions = 0x100,
            UseMyMetrics = 0x200,
            OverlapCompound = 0x400,
            ScaledComponentOffset = 0x800,
            ReservedHighBit = 0x10000
        }

        [StructLayout(LayoutKind.Explicit, Pack = 1)]
        public struct CompositeComponent
        {
            [FieldOffset(0)] public ushort Flags;
            [FieldOffset(2)] public ushort GlyphIndex;
        }
    }
}
