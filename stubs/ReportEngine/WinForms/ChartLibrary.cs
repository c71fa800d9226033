// Stand-in for the chart library (System.Windows.Forms.DataVisualization.Charting). Mono ships an
// assembly of that name, but its chart throws NotImplementedException (or NullReferenceException)
// as soon as a chart area, series, legend or title is added, so it cannot be used here. This
// stand-in holds the chart's elements and settings that the chart object and the chart editor use,
// saves and loads them as XML (the chart's serializer), and draws column, bar, line, point, area
// and pie charts with an area's axes, grid lines, strip lines, legend and titles.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;

namespace System.Windows.Forms.DataVisualization.Charting
{
    public enum GradientStyle { None, LeftRight, TopBottom, Center, DiagonalLeft, DiagonalRight, HorizontalCenter, VerticalCenter }
    public enum ChartHatchStyle { None, BackwardDiagonal, Cross, DarkDownwardDiagonal, DarkHorizontal, DarkUpwardDiagonal, DarkVertical, DashedDownwardDiagonal, DashedHorizontal, DashedUpwardDiagonal, DashedVertical, DiagonalBrick, DiagonalCross, Divots, DottedDiamond, DottedGrid, ForwardDiagonal, Horizontal, HorizontalBrick, LargeCheckerBoard, LargeConfetti, LargeGrid, LightDownwardDiagonal, LightHorizontal, LightUpwardDiagonal, LightVertical, NarrowHorizontal, NarrowVertical, OutlinedDiamond, Percent05, Percent10, Percent20, Percent25, Percent30, Percent40, Percent50, Percent60, Percent70, Percent75, Percent80, Percent90, Plaid, Shingle, SmallCheckerBoard, SmallConfetti, SmallGrid, SolidDiamond, Sphere, Trellis, Vertical, Wave, Weave, WideDownwardDiagonal, WideUpwardDiagonal, ZigZag }
    public enum BorderSkinStyle { None, Emboss, Raised, Sunken, FrameThin1, FrameThin2, FrameThin3, FrameThin4, FrameThin5, FrameThin6, FrameTitle1, FrameTitle2, FrameTitle3, FrameTitle4, FrameTitle5, FrameTitle6, FrameTitle7, FrameTitle8 }
    public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
    public enum ChartColorPalette { None, Bright, Grayscale, Excel, Light, Pastel, EarthTones, SemiTransparent, Berry, Chocolate, Fire, SeaGreen, BrightPastel }
    public enum LightStyle { None, Simplistic, Realistic }
    public enum AxisEnabled { Auto, True, False }
    public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
    public enum TickMarkStyle { None, OutsideArea, InsideArea, AcrossAxis }
    public enum LabelMarkStyle { None, SideMark, LineSideMark, Box }
    public enum LegendStyle { Column, Row, Table }
    public enum Docking { Top, Right, Bottom, Left }
    public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }
    public enum TextStyle { Default, Shadow, Emboss, Embed, Frame }
    public enum SeriesChartType { Point, FastPoint, Bubble, Line, Spline, StepLine, FastLine, Bar, StackedBar, StackedBar100, Column, StackedColumn, StackedColumn100, Area, SplineArea, StackedArea, StackedArea100, Pie, Doughnut }
    [Flags]
    public enum SerializationContents { Default = 1, Data = 2, Appearance = 4, All = 7 }

    /// <summary>A named element of a chart.</summary>
    public abstract class ChartNamedElement
    {
        public string Name { get; set; } = "";
    }

    /// <summary>A list of named elements.</summary>
    public class ChartNamedElementCollection<T> : List<T> where T : ChartNamedElement, new()
    {
        public T FindByName(string name) => this.FirstOrDefault(x => x.Name == name);

        /// <summary>
        /// A name that no element has gives null here, while the chart library's name indexer
        /// throws an ArgumentException.
        /// </summary>
        public T this[string name] => FindByName(name);

        /// <summary>
        /// Names are not checked here, so two elements can share one and lookups find the first;
        /// the chart library throws on a name already in the collection.
        /// </summary>
        public T Add(string name)
        {
            T item = new T { Name = name };
            Add(item);
            return item;
        }
    }

    public class ChartAreaCollection : ChartNamedElementCollection<ChartArea> { }
    public class SeriesCollection : ChartNamedElementCollection<Series> { }
    public class LegendCollection : ChartNamedElementCollection<Legend> { }
    public class TitleCollection : ChartNamedElementCollection<Title> { }

    /// <summary>The frame drawn around the chart.</summary>
    public class BorderSkin
    {
        public BorderSkinStyle SkinStyle { get; set; }
    }

    /// <summary>The look of a 3D chart area.</summary>
    public class ChartArea3DStyle
    {
        public bool Enable3D { get; set; }
        public int Inclination { get; set; } = 30;
        public int Rotation { get; set; } = 30;
        public int Perspective { get; set; }
        public int WallWidth { get; set; } = 7;
        public int PointDepth { get; set; } = 100;
        public LightStyle LightStyle { get; set; } = LightStyle.Simplistic;
        public bool IsClustered { get; set; }
    }

    /// <summary>An area that holds axes and the series drawn in it.</summary>
    public class ChartArea : ChartNamedElement
    {
        public ChartArea()
        {
            Axes = new[] { new Axis("X axis"), new Axis("Y (Value) axis"), new Axis("Secondary X axis"), new Axis("Secondary Y (Value) axis") };
        }

        public ChartArea(string name) : this() { Name = name; }

        public Color BackColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public ChartHatchStyle BackHatchStyle { get; set; }
        public Color BorderColor { get; set; } = Color.Black;
        public ChartDashStyle BorderDashStyle { get; set; }
        public int BorderWidth { get; set; } = 1;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
        public int ShadowOffset { get; set; }
        public ChartArea3DStyle Area3DStyle { get; } = new ChartArea3DStyle();

        /// <summary>The primary X and Y axes, then the secondary ones.</summary>
        public Axis[] Axes { get; }

        public Axis AxisX => Axes[0];
        public Axis AxisY => Axes[1];
        public Axis AxisX2 => Axes[2];
        public Axis AxisY2 => Axes[3];
    }

    public class LabelStyle
    {
        public bool Enabled { get; set; } = true;
        public string Format { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color ForeColor { get; set; } = Color.Black;
        public int Angle { get; set; }
    }

    public class Grid
    {
        public bool Enabled { get; set; } = true;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
    }

    public class TickMark
    {
        public bool Enabled { get; set; } = true;
        public TickMarkStyle TickMarkStyle { get; set; } = TickMarkStyle.OutsideArea;
        public float Size { get; set; } = 1;
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
    }

    /// <summary>A band drawn across the plot at intervals of an axis.</summary>
    public class StripLine
    {
        public double IntervalOffset { get; set; }
        public double StripWidth { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalOffsetType { get; set; }
        public DateTimeIntervalType StripWidthType { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public ChartHatchStyle BackHatchStyle { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public string Text { get; set; } = "";
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color ForeColor { get; set; } = Color.Black;
        public StringAlignment TextAlignment { get; set; } = StringAlignment.Far;
        public StringAlignment TextLineAlignment { get; set; } = StringAlignment.Near;
        public TextOrientation TextOrientation { get; set; }
    }

    /// <summary>A label shown on an axis between two positions instead of the values.</summary>
    public class CustomLabel
    {
        public string Text { get; set; } = "";
        public double FromPosition { get; set; }
        public double ToPosition { get; set; }
        public int RowIndex { get; set; }
        public Color ForeColor { get; set; } = Color.Empty;
        public Color MarkColor { get; set; } = Color.Empty;
        public LabelMarkStyle LabelMark { get; set; }
    }

    public class Axis
    {
        public Axis() { }

        internal Axis(string name) { Name = name; }

        public string Name { get; set; } = "";
        public AxisEnabled Enabled { get; set; }
        public bool IsMarginVisible { get; set; } = true;
        public bool IsLogarithmic { get; set; }
        public bool IsReversed { get; set; }
        public double Interval { get; set; }
        public DateTimeIntervalType IntervalType { get; set; }
        public Color LineColor { get; set; } = Color.Black;
        public ChartDashStyle LineDashStyle { get; set; } = ChartDashStyle.Solid;
        public int LineWidth { get; set; } = 1;
        public bool IsInterlaced { get; set; }
        public Color InterlacedColor { get; set; } = Color.Empty;
        public string Title { get; set; } = "";
        public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color TitleForeColor { get; set; } = Color.Black;
        public LabelStyle LabelStyle { get; } = new LabelStyle();
        public Grid MajorGrid { get; } = new Grid();
        public Grid MinorGrid { get; } = new Grid { Enabled = false };
        public TickMark MajorTickMark { get; } = new TickMark();
        public TickMark MinorTickMark { get; } = new TickMark { Enabled = false };
        public List<StripLine> StripLines { get; } = new List<StripLine>();
        public List<CustomLabel> CustomLabels { get; } = new List<CustomLabel>();
    }

    public class Legend : ChartNamedElement
    {
        public Legend() { }

        public Legend(string name) { Name = name; }

        public bool Enabled { get; set; } = true;
        public LegendStyle LegendStyle { get; set; } = LegendStyle.Table;
        public Docking Docking { get; set; } = Docking.Right;
        public StringAlignment Alignment { get; set; }
        public bool IsDockedInsideChartArea { get; set; } = true;
        public string DockedToChartArea { get; set; } = "NotSet";
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public ChartHatchStyle BackHatchStyle { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
        public int ShadowOffset { get; set; }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class Title : ChartNamedElement
    {
        public Title() { }

        public Title(string text) { Text = text; }

        public bool Visible { get; set; } = true;
        public string Text { get; set; } = "";
        public TextOrientation TextOrientation { get; set; }
        public TextStyle TextStyle { get; set; }
        public ContentAlignment Alignment { get; set; } = ContentAlignment.MiddleCenter;
        public Docking Docking { get; set; }
        public bool IsDockedInsideChartArea { get; set; } = true;
        public string DockedToChartArea { get; set; } = "NotSet";
        public Color BackColor { get; set; } = Color.Empty;
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public ChartHatchStyle BackHatchStyle { get; set; }
        public Color BorderColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderDashStyle { get; set; } = ChartDashStyle.Solid;
        public int BorderWidth { get; set; } = 1;
        public Color ShadowColor { get; set; } = Color.FromArgb(128, 0, 0, 0);
        public int ShadowOffset { get; set; }
        public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8);
        public Color ForeColor { get; set; } = Color.Black;
    }

    public class DataPoint
    {
        public DataPoint() { }

        public DataPoint(double x, double y)
        {
            XValue = x;
            YValues = new[] { y };
        }

        public double XValue { get; set; }
        public double[] YValues { get; set; } = { 0 };
        public string AxisLabel { get; set; } = "";
        public Color Color { get; set; } = Color.Empty;
    }

    public class DataPointCollection : List<DataPoint>
    {
        /// <summary>Adds a point; an X that is not a number becomes the point's axis label.</summary>
        public int AddXY(object xValue, params object[] yValue)
        {
            DataPoint p = new DataPoint { YValues = yValue.Select(ToDouble).ToArray() };
            if (xValue is string s && !double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out _))
            {
                p.AxisLabel = s;
                p.XValue = Count + 1;
            }
            else
                p.XValue = ToDouble(xValue);
            Add(p);
            return Count - 1;
        }

        public int AddY(params object[] yValue) => AddXY(Count + 1, yValue);

        private static double ToDouble(object v)
        {
            if (v == null || v is DBNull)
                return 0;
            if (v is DateTime d)
                return d.ToOADate();
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }
    }

    public class Series : ChartNamedElement
    {
        public Series() { }

        public Series(string name) { Name = name; }

        public SeriesChartType ChartType { get; set; } = SeriesChartType.Column;
        public string ChartArea { get; set; } = "";
        public string Legend { get; set; } = "";
        public Color Color { get; set; } = Color.Empty;
        public bool IsVisibleInLegend { get; set; } = true;
        public bool IsValueShownAsLabel { get; set; }
        public DataPointCollection Points { get; } = new DataPointCollection();
    }

    /// <summary>Saves and loads a chart's settings (and, with Data, its points) as XML.</summary>
    public class ChartSerializer
    {
        private readonly Chart chart;

        internal ChartSerializer(Chart chart) { this.chart = chart; }

        public SerializationContents Content { get; set; } = SerializationContents.Default;

        public void Save(string fileName)
        {
            using (FileStream s = File.Create(fileName))
                Save(s);
        }

        public void Save(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.AppendChild(Write(doc, "Chart", chart));
            doc.Save(stream);
        }

        public void Load(string fileName)
        {
            using (FileStream s = File.OpenRead(fileName))
                Load(s);
        }

        /// <summary>
        /// Load only sets what the XML holds, so value properties it lacks keep their current
        /// values; the chart library's serializer by default resets the chart before loading.
        /// </summary>
        public void Load(Stream stream)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(stream);
            Read(doc.DocumentElement, chart);
        }

        /// <summary>Copies the settings (and points) of one chart element onto another of its type.</summary>
        internal static void Copy(object target, object source)
        {
            ChartSerializer s = new ChartSerializer(null) { Content = SerializationContents.All };
            s.Read(s.Write(new XmlDocument(), "Element", source), target);
        }

        private static IEnumerable<PropertyInfo> Properties(object obj) =>
            obj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && (p.DeclaringType.Namespace == typeof(Chart).Namespace || p.Name == "BackColor"));

        private static bool IsValue(Type t) => t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(Color) || t == typeof(Font) || t == typeof(double[]);

        private bool Wanted(PropertyInfo p) => (Content & SerializationContents.Data) != 0 || p.PropertyType != typeof(DataPointCollection);

        private XmlElement Write(XmlDocument doc, string name, object obj)
        {
            XmlElement e = doc.CreateElement(name);
            foreach (PropertyInfo p in Properties(obj).Where(Wanted))
            {
                object v = p.GetValue(obj);
                if (IsValue(p.PropertyType))
                {
                    if (p.CanWrite && v != null)
                        e.SetAttribute(p.Name, ToText(v));
                }
                else if (v is IList list)
                {
                    XmlElement items = doc.CreateElement(p.Name);
                    foreach (object item in list)
                        items.AppendChild(Write(doc, item.GetType().Name, item));
                    e.AppendChild(items);
                }
                else if (v != null && !p.CanWrite)
                    e.AppendChild(Write(doc, p.Name, v));
            }
            return e;
        }

        private void Read(XmlElement e, object obj)
        {
            foreach (PropertyInfo p in Properties(obj).Where(Wanted))
            {
                if (IsValue(p.PropertyType))
                {
                    if (p.CanWrite && e.HasAttribute(p.Name))
                        p.SetValue(obj, FromText(e.GetAttribute(p.Name), p.PropertyType));
                    continue;
                }
                XmlElement child = e[p.Name];
                if (child == null)
                    continue;
                object v = p.GetValue(obj);
                if (v is IList list)
                {
                    XmlElement[] items = child.ChildNodes.OfType<XmlElement>().ToArray();
                    if (list.IsFixedSize)
                    {
                        for (int i = 0; i < items.Length && i < list.Count; i++)
                            Read(items[i], list[i]);
                        continue;
                    }
                    list.Clear();
                    Type itemType = v.GetType().GetProperty("Item", new[] { typeof(int) }).PropertyType;
                    foreach (XmlElement item in items)
                    {
                        object o = Activator.CreateInstance(itemType);
                        Read(item, o);
                        list.Add(o);
                    }
                }
                else if (v != null)
                    Read(child, v);
            }
        }

        private static string ToText(object v)
        {
            if (v is double[] a)
                return string.Join(";", a.Select(x => x.ToString("R", CultureInfo.InvariantCulture)));
            return TypeDescriptor.GetConverter(v.GetType()).ConvertToInvariantString(v);
        }

        private static object FromText(string s, Type t)
        {
            if (t == typeof(double[]))
                return s.Split(';').Where(x => x != "").Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return TypeDescriptor.GetConverter(t).ConvertFromInvariantString(s);
        }
    }

    /// <summary>Draws a chart on any graphics, as printing does.</summary>
    public class PrintingManager
    {
        private readonly Chart chart;

        internal PrintingManager(Chart chart) { this.chart = chart; }

        public void PrintPaint(Graphics graphics, Rectangle position) => ChartRenderer.Draw(chart, graphics, position);
    }

    /// <summary>A chart: areas, series, legends and titles, and its own background and border.</summary>
    [ToolboxItem(false)]
    public class Chart : Control
    {
        public Chart()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);
            base.BackColor = Color.White;
            Serializer = new ChartSerializer(this);
            Printing = new PrintingManager(this);
        }

        public new Color BackColor { get => base.BackColor; set => base.BackColor = value; }
        public Color BackSecondaryColor { get; set; } = Color.Empty;
        public GradientStyle BackGradientStyle { get; set; }
        public ChartHatchStyle BackHatchStyle { get; set; }
        public BorderSkin BorderSkin { get; } = new BorderSkin();
        public Color BorderlineColor { get; set; } = Color.Empty;
        public ChartDashStyle BorderlineDashStyle { get; set; }
        public int BorderlineWidth { get; set; } = 1;
        public ChartColorPalette Palette { get; set; } = ChartColorPalette.BrightPastel;
        public ChartAreaCollection ChartAreas { get; } = new ChartAreaCollection();
        public SeriesCollection Series { get; } = new SeriesCollection();
        public LegendCollection Legends { get; } = new LegendCollection();
        public TitleCollection Titles { get; } = new TitleCollection();

        public ChartSerializer Serializer { get; }
        public PrintingManager Printing { get; }

        /// <summary>Gives the points of all series the same X values, by their axis labels; a series lacking a label gets a zero point.</summary>
        public void AlignDataPointsByAxisLabel()
        {
            List<string> labels = Series.SelectMany(s => s.Points).Select(p => p.AxisLabel).Where(l => l != "").Distinct().ToList();
            foreach (Series s in Series)
            {
                // For a label a series lacks, this makes a plain point with Y 0, where the chart
                // library inserts an empty point.
                List<DataPoint> points = labels.Select((l, i) => s.Points.FirstOrDefault(p => p.AxisLabel == l) ?? new DataPoint { AxisLabel = l }).ToList();
                for (int i = 0; i < points.Count; i++)
                    points[i].XValue = i + 1;
                s.Points.Clear();
                s.Points.AddRange(points);
            }
        }

        protected override void OnPaint(PaintEventArgs e) => Printing.PrintPaint(e.Graphics, ClientRectangle);
    }

    /// <summary>Draws charts with GDI+.</summary>
    internal static class ChartRenderer
    {
        private static readonly Color[] BrightPastel = { Color.FromArgb(65, 140, 240), Color.FromArgb(252, 180, 65), Color.FromArgb(224, 64, 10), Color.FromArgb(5, 100, 146), Color.FromArgb(191, 191, 191), Color.FromArgb(26, 59, 105), Color.FromArgb(255, 227, 130), Color.FromArgb(18, 156, 221) };
        private static readonly Color[] Pastel = { Color.SkyBlue, Color.LimeGreen, Color.MediumOrchid, Color.LightCoral, Color.SteelBlue, Color.YellowGreen, Color.Turquoise, Color.HotPink };
        private static readonly Color[] Grayscale = { Color.FromArgb(200, 200, 200), Color.FromArgb(150, 150, 150), Color.FromArgb(100, 100, 100), Color.FromArgb(60, 60, 60) };

        /// <summary>
        /// Only three color sets exist here: Light shares the Pastel colors, and every palette
        /// other than Pastel, Light and Grayscale gets the BrightPastel colors, while the chart
        /// library gives each palette its own.
        /// </summary>
        private static Color[] PaletteColors(ChartColorPalette p) =>
            p == ChartColorPalette.Pastel || p == ChartColorPalette.Light ? Pastel : p == ChartColorPalette.Grayscale ? Grayscale : BrightPastel;

        private static Color SeriesColor(Chart chart, Series s, int index) =>
            s.Color != Color.Empty ? s.Color : PaletteColors(chart.Palette)[index % PaletteColors(chart.Palette).Length];

        private static DashStyle Dash(ChartDashStyle s) =>
            s == ChartDashStyle.Dash ? DashStyle.Dash : s == ChartDashStyle.DashDot ? DashStyle.DashDot : s == ChartDashStyle.DashDotDot ? DashStyle.DashDotDot : s == ChartDashStyle.Dot ? DashStyle.Dot : DashStyle.Solid;

        private static void Fill(Graphics g, RectangleF r, Color back, Color second, GradientStyle gradient, ChartHatchStyle hatch)
        {
            if (back == Color.Empty || back.A == 0 || r.Width <= 0 || r.Height <= 0)
                return;
            Brush b;
            // Center, HorizontalCenter and VerticalCenter are drawn here as linear gradients,
            // where the chart library draws Center as radial and the other two outward from the
            // middle.
            if (hatch != ChartHatchStyle.None)
                b = new HatchBrush((HatchStyle)Enum.Parse(typeof(HatchStyle), hatch.ToString()), second == Color.Empty ? Color.Black : second, back);
            else if (gradient != GradientStyle.None && second != Color.Empty)
                b = new LinearGradientBrush(r, back, second, gradient == GradientStyle.LeftRight || gradient == GradientStyle.VerticalCenter ? 0f : gradient == GradientStyle.DiagonalLeft ? 45f : gradient == GradientStyle.DiagonalRight ? 135f : 90f);
            else
                b = new SolidBrush(back);
            using (b)
                g.FillRectangle(b, r);
        }

        private static void Border(Graphics g, RectangleF r, Color color, ChartDashStyle style, int width)
        {
            if (color == Color.Empty || style == ChartDashStyle.NotSet || width <= 0)
                return;
            using (Pen p = new Pen(color, width) { DashStyle = Dash(style) })
                g.DrawRectangle(p, r.X, r.Y, r.Width, r.Height);
        }

        /// <summary>
        /// Less is drawn here than in the chart library: only the first chart area and the first
        /// enabled legend, with no border skin, shadows, 3D, tick marks, minor grids, secondary
        /// axes or logarithmic scale.
        /// </summary>
        public static void Draw(Chart chart, Graphics g, Rectangle position)
        {
            GraphicsState state = g.Save();
            g.SmoothingMode = SmoothingMode.AntiAlias;
            RectangleF r = position;
            Fill(g, r, chart.BackColor, chart.BackSecondaryColor, chart.BackGradientStyle, chart.BackHatchStyle);
            Border(g, r, chart.BorderlineColor, chart.BorderlineDashStyle, chart.BorderlineWidth);
            r.Inflate(-5, -5);
            // A title docked Left or Right is drawn at the top here, and its TextOrientation,
            // TextStyle and DockedToChartArea are not applied.
            foreach (Title t in chart.Titles.Where(x => x.Visible && x.Text != ""))
                r = DrawTitle(g, t, r);
            Legend legend = chart.Legends.FirstOrDefault(l => l.Enabled);
            List<Series> shown = chart.Series.Where(s => s.IsVisibleInLegend).ToList();
            // This one legend lists every series with IsVisibleInLegend, whatever Series.Legend
            // names, and its LegendStyle and Alignment are not applied: the box is centered along
            // its side with one item per line.
            if (legend != null && shown.Count > 0)
                r = DrawLegend(g, chart, legend, r);
            ChartArea area = chart.ChartAreas.FirstOrDefault();
            if (area != null)
                DrawArea(g, chart, area, r);
            g.Restore(state);
        }

        private static RectangleF DrawTitle(Graphics g, Title t, RectangleF r)
        {
            SizeF size = g.MeasureString(t.Text, t.Font);
            float h = size.Height + 4;
            RectangleF box = t.Docking == Docking.Bottom ? new RectangleF(r.X, r.Bottom - h, r.Width, h) : new RectangleF(r.X, r.Y, r.Width, h);
            Fill(g, box, t.BackColor, t.BackSecondaryColor, t.BackGradientStyle, t.BackHatchStyle);
            Border(g, box, t.BorderColor, t.BorderDashStyle, t.BorderWidth);
            string align = t.Alignment.ToString();
            using (Brush b = new SolidBrush(t.ForeColor))
            using (StringFormat f = new StringFormat { LineAlignment = StringAlignment.Center, Alignment = align.EndsWith("Left") ? StringAlignment.Near : align.EndsWith("Right") ? StringAlignment.Far : StringAlignment.Center })
                g.DrawString(t.Text, t.Font, b, box, f);
            return t.Docking == Docking.Bottom ? new RectangleF(r.X, r.Y, r.Width, r.Height - h) : new RectangleF(r.X, r.Y + h, r.Width, r.Height - h);
        }

        private static RectangleF DrawLegend(Graphics g, Chart chart, Legend legend, RectangleF r)
        {
            List<Tuple<string, Color>> items = new List<Tuple<string, Color>>();
            List<Series> series = chart.Series.Where(s => s.IsVisibleInLegend).ToList();
            if (series.Count == 1 && (series[0].ChartType == SeriesChartType.Pie || series[0].ChartType == SeriesChartType.Doughnut))
                items.AddRange(series[0].Points.Select((p, i) => Tuple.Create(p.AxisLabel != "" ? p.AxisLabel : p.XValue.ToString(CultureInfo.CurrentCulture), p.Color != Color.Empty ? p.Color : PaletteColors(chart.Palette)[i % PaletteColors(chart.Palette).Length])));
            else
                items.AddRange(series.Select((s, i) => Tuple.Create(s.Name, SeriesColor(chart, s, i))));
            float line = g.MeasureString("Ag", legend.Font).Height + 2;
            float w = items.Select(x => g.MeasureString(x.Item1, legend.Font).Width).DefaultIfEmpty(0).Max() + line + 12;
            float h = line * items.Count + 6;
            bool side = legend.Docking == Docking.Left || legend.Docking == Docking.Right;
            RectangleF box = legend.Docking == Docking.Right ? new RectangleF(r.Right - w, r.Y + (r.Height - h) / 2, w, h)
                : legend.Docking == Docking.Left ? new RectangleF(r.X, r.Y + (r.Height - h) / 2, w, h)
                : legend.Docking == Docking.Top ? new RectangleF(r.X + (r.Width - w) / 2, r.Y, w, h) : new RectangleF(r.X + (r.Width - w) / 2, r.Bottom - h, w, h);
            Fill(g, box, legend.BackColor, legend.BackSecondaryColor, legend.BackGradientStyle, legend.BackHatchStyle);
            Border(g, box, legend.BorderColor, legend.BorderDashStyle, legend.BorderWidth);
            using (Brush text = new SolidBrush(legend.ForeColor))
                for (int i = 0; i < items.Count; i++)
                {
                    float y = box.Y + 3 + i * line;
                    using (Brush mark = new SolidBrush(items[i].Item2))
                        g.FillRectangle(mark, box.X + 4, y + 2, line - 4, line - 4);
                    g.DrawString(items[i].Item1, legend.Font, text, box.X + line + 4, y);
                }
            if (side)
                return legend.Docking == Docking.Right ? new RectangleF(r.X, r.Y, r.Width - w - 4, r.Height) : new RectangleF(r.X + w + 4, r.Y, r.Width - w - 4, r.Height);
            return legend.Docking == Docking.Top ? new RectangleF(r.X, r.Y + h + 4, r.Width, r.Height - h - 4) : new RectangleF(r.X, r.Y, r.Width, r.Height - h - 4);
        }

        private static void DrawArea(Graphics g, Chart chart, ChartArea area, RectangleF r)
        {
            List<Series> series = chart.Series.Where(s => s.ChartArea == "" || s.ChartArea == area.Name).ToList();
            Fill(g, r, area.BackColor, area.BackSecondaryColor, area.BackGradientStyle, area.BackHatchStyle);
            Series pie = series.FirstOrDefault(s => s.ChartType == SeriesChartType.Pie || s.ChartType == SeriesChartType.Doughnut);
            if (pie != null)
            {
                DrawPie(g, chart, pie, r);
                return;
            }
            Axis ax = area.AxisX, ay = area.AxisY;
            Font font = ay.LabelStyle.Font;
            float left = ay.LabelStyle.Enabled ? g.MeasureString("000000", font).Width : 4;
            float bottom = ax.LabelStyle.Enabled ? g.MeasureString("Ag", ax.LabelStyle.Font).Height + 4 : 4;
            RectangleF plot = new RectangleF(r.X + left, r.Y + 4, Math.Max(1, r.Width - left - 8), Math.Max(1, r.Height - bottom - 8));
            List<DataPoint> all = series.SelectMany(s => s.Points).ToList();
            double min = Math.Min(0, all.Select(p => p.YValues.FirstOrDefault()).DefaultIfEmpty(0).Min());
            double max = Math.Max(min + 1, all.Select(p => p.YValues.FirstOrDefault()).DefaultIfEmpty(1).Max());
            double step = ay.Interval > 0 ? ay.Interval : NiceStep((max - min) / 5);
            max = Math.Ceiling(max / step) * step;
            min = Math.Floor(min / step) * step;
            int count = Math.Max(1, series.Select(s => s.Points.Count).DefaultIfEmpty(0).Max());
            float slot = plot.Width / count;
            Func<double, float> toY = v => ay.IsReversed ? plot.Top + (float)((v - min) / (max - min)) * plot.Height : plot.Bottom - (float)((v - min) / (max - min)) * plot.Height;

            // interlaced bands, strip lines, grid lines and value labels of the Y axis
            using (Brush labels = new SolidBrush(ay.LabelStyle.ForeColor))
            using (StringFormat right = new StringFormat { Alignment = StringAlignment.Far, LineAlignment = StringAlignment.Center })
                for (double v = min; v <= max + step / 2; v += step)
                {
                    float y = toY(v);
                    if (ay.IsInterlaced && Math.Round((v - min) / step) % 2 == 1)
                        using (Brush b = new SolidBrush(ay.InterlacedColor == Color.Empty ? Color.FromArgb(20, Color.Gray) : ay.InterlacedColor))
                            g.FillRectangle(b, plot.Left, Math.Min(y, toY(v - step)), plot.Width, Math.Abs(toY(v - step) - y));
                    // Only the Y axis gets grid lines and interlacing here; the X axis's MajorGrid
                    // and IsInterlaced are not drawn, and LabelStyle.Angle is not applied.
                    if (ay.MajorGrid.Enabled)
                        using (Pen p = new Pen(ay.MajorGrid.LineColor, ay.MajorGrid.LineWidth) { DashStyle = Dash(ay.MajorGrid.LineDashStyle) })
                            g.DrawLine(p, plot.Left, y, plot.Right, y);
                    if (ay.LabelStyle.Enabled)
                        g.DrawString(v.ToString(ay.LabelStyle.Format == "" ? "G" : ay.LabelStyle.Format, CultureInfo.CurrentCulture), font, labels, new RectangleF(r.X, y - 10, left - 4, 20), right);
                }
            // Only the Y axis's strip lines are drawn, as plain fills: their text, border,
            // gradient and hatch, and all X axis strip lines, are left out.
            foreach (StripLine s in ay.StripLines.Where(x => x.StripWidth > 0))
                for (double v = min + s.IntervalOffset; v < max; v += s.Interval > 0 ? s.Interval : max - min)
                    using (Brush b = new SolidBrush(s.BackColor == Color.Empty ? Color.FromArgb(40, Color.Gray) : s.BackColor))
                        g.FillRectangle(b, plot.Left, toY(v + s.StripWidth), plot.Width, toY(v) - toY(v + s.StripWidth));

            // the series
            for (int i = 0; i < series.Count; i++)
            {
                Series s = series[i];
                Color color = SeriesColor(chart, s, i);
                // Each point sits in the middle of the slot for its index and only its first Y
                // value is used, so XValue does not position it; the chart library places the
                // points of a non-indexed series by their X values.
                List<PointF> points = s.Points.Select((p, j) => new PointF(plot.Left + slot * (j + 0.5f), toY(p.YValues.FirstOrDefault()))).ToList();
                switch (s.ChartType)
                {
                    // Spline and StepLine are drawn as the same straight polyline as Line, with no
                    // curve or steps.
                    case SeriesChartType.Line:
                    case SeriesChartType.Spline:
                    case SeriesChartType.FastLine:
                    case SeriesChartType.StepLine:
                        if (points.Count > 1)
                            using (Pen p = new Pen(color, 2))
                                g.DrawLines(p, points.ToArray());
                        break;
                    case SeriesChartType.Point:
                    case SeriesChartType.FastPoint:
                    // A bubble is drawn as a fixed 8-pixel dot; the size the chart library takes
                    // from a second Y value is not used.
                    case SeriesChartType.Bubble:
                        using (Brush b = new SolidBrush(color))
                            points.ForEach(p => g.FillEllipse(b, p.X - 4, p.Y - 4, 8, 8));
                        break;
                    case SeriesChartType.Area:
                    case SeriesChartType.SplineArea:
                    // Each stacked area is filled from zero over the others, not stacked, and
                    // StackedArea100 is not scaled to percentages.
                    case SeriesChartType.StackedArea:
                    case SeriesChartType.StackedArea100:
                        if (points.Count > 1)
                            using (Brush b = new SolidBrush(Color.FromArgb(180, color)))
                                g.FillPolygon(b, new[] { new PointF(points[0].X, toY(0)) }.Concat(points).Concat(new[] { new PointF(points[points.Count - 1].X, toY(0)) }).ToArray());
                        break;
                    // Every other type, Bar and the stacked ones included, is drawn as
                    // side-by-side vertical columns; the chart library draws bars horizontally and
                    // stacks the stacked types.
                    default:
                        float w = slot * 0.8f / series.Count;
                        for (int j = 0; j < points.Count; j++)
                        {
                            float x = plot.Left + slot * j + slot * 0.1f + w * i;
                            float y0 = toY(0), y1 = points[j].Y;
                            Color c = s.Points[j].Color != Color.Empty ? s.Points[j].Color : color;
                            using (Brush b = new SolidBrush(c))
                                g.FillRectangle(b, x, Math.Min(y0, y1), w, Math.Abs(y0 - y1));
                        }
                        break;
                }
            }

            // axes and category labels
            if (ay.Enabled != AxisEnabled.False)
                using (Pen p = new Pen(ay.LineColor, ay.LineWidth) { DashStyle = Dash(ay.LineDashStyle) })
                    g.DrawLine(p, plot.Left, plot.Top, plot.Left, plot.Bottom);
            if (ax.Enabled != AxisEnabled.False)
                using (Pen p = new Pen(ax.LineColor, ax.LineWidth) { DashStyle = Dash(ax.LineDashStyle) })
                    g.DrawLine(p, plot.Left, toY(Math.Max(min, 0)), plot.Right, toY(Math.Max(min, 0)));
            Series first = series.FirstOrDefault();
            if (ax.LabelStyle.Enabled && first != null)
                using (Brush b = new SolidBrush(ax.LabelStyle.ForeColor))
                using (StringFormat center = new StringFormat { Alignment = StringAlignment.Center })
                    for (int j = 0; j < first.Points.Count; j++)
                    {
                        // A custom label matches when its range holds the point's 1-based index;
                        // RowIndex, LabelMark and the label's colors are not used.
                        CustomLabel custom = ax.CustomLabels.FirstOrDefault(c => c.FromPosition <= j + 1 && j + 1 <= c.ToPosition);
                        string text = custom != null ? custom.Text : first.Points[j].AxisLabel != "" ? first.Points[j].AxisLabel : first.Points[j].XValue.ToString(CultureInfo.CurrentCulture);
                        g.DrawString(text, ax.LabelStyle.Font, b, new RectangleF(plot.Left + slot * j, plot.Bottom + 2, slot, bottom), center);
                    }
            Border(g, plot, area.BorderColor, area.BorderDashStyle, area.BorderWidth);
        }

        private static void DrawPie(Graphics g, Chart chart, Series s, RectangleF r)
        {
            double total = s.Points.Sum(p => Math.Abs(p.YValues.FirstOrDefault()));
            float d = Math.Min(r.Width, r.Height) - 8;
            RectangleF box = new RectangleF(r.X + (r.Width - d) / 2, r.Y + (r.Height - d) / 2, d, d);
            float angle = -90;
            Color[] colors = PaletteColors(chart.Palette);
            for (int i = 0; i < s.Points.Count && total > 0; i++)
            {
                float sweep = (float)(Math.Abs(s.Points[i].YValues.FirstOrDefault()) / total * 360);
                using (Brush b = new SolidBrush(s.Points[i].Color != Color.Empty ? s.Points[i].Color : colors[i % colors.Length]))
                    g.FillPie(b, box.X, box.Y, box.Width, box.Height, angle, sweep);
                angle += sweep;
            }
            // The hole is painted with the chart's BackColor, so an area fill or gradient behind
            // the doughnut does not show through it.
            if (s.ChartType == SeriesChartType.Doughnut)
                using (Brush b = new SolidBrush(chart.BackColor))
                    g.FillEllipse(b, box.X + d / 4, box.Y + d / 4, d / 2, d / 2);
        }

        private static double NiceStep(double raw)
        {
            if (raw <= 0)
                return 1;
            double mag = Math.Pow(10, Math.Floor(Math.Log10(raw)));
            double n = raw / mag;
            return (n <= 1 ? 1 : n <= 2 ? 2 : n <= 5 ? 5 : 10) * mag;
        }
    }
}
