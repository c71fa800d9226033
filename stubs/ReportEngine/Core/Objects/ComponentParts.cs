// Stand-in for the missing report engine: borders, fills, restrictions and the growing, text and
// highlight settings of report objects that the designer's toolbars and context menus change.
// A report file keeps them as plain attributes (BorderLines, FillColor, TextColor...), as the rest
// of the engine's files do.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FastReport
{
    /// <summary>The sides of a border that are drawn.</summary>
    [Flags]
    public enum BorderLines { None = 0, Left = 1, Right = 2, Top = 4, Bottom = 8, All = 15 }

    /// <summary>What the designer may not do with an object.</summary>
    [Flags]
    public enum Restrictions { None = 0, DontMove = 1, DontResize = 2, DontModify = 4, DontEdit = 8, DontDelete = 16, HideAllProperties = 32 }

    public partial class Border
    {
        public BorderLines Lines { get; set; }
        public Color Color { get; set; } = Color.Black;
        public float Width { get; set; } = 1;
        public LineStyle Style { get; set; }

        public Border Clone() => (Border)MemberwiseClone();
    }

    public abstract partial class FillBase
    {
        public abstract FillBase Clone();
    }

    /// <summary>A fill of one color.</summary>
    public class SolidFill : FillBase
    {
        private Color color;

        public SolidFill() : this(Color.Transparent) { }

        public SolidFill(Color color) { this.color = color; }

        /// <summary>Told of each new color: the object whose fill this is.</summary>
        internal Action<Color> Changed { get; set; }

        public Color Color
        {
            get => color;
            set
            {
                color = value;
                Changed?.Invoke(value);
            }
        }

        public override FillBase Clone() => new SolidFill(Color);
    }

    public partial class Hyperlink
    {
        /// <summary>The address or bookmark the object links to.</summary>
        public string Value { get; set; } = "";
    }

    /// <summary>A condition under which a text object is drawn in other colors.</summary>
    public class HighlightCondition
    {
        public string Expression { get; set; } = "";
        public Color TextColor { get; set; } = Color.Red;
        public Color FillColor { get; set; } = Color.Transparent;

        public override string ToString() => Expression;
    }

    public partial class ConditionCollection : List<HighlightCondition>
    {
        public ConditionCollection Clone()
        {
            ConditionCollection copy = new ConditionCollection();
            foreach (HighlightCondition c in this)
                copy.Add(new HighlightCondition { Expression = c.Expression, TextColor = c.TextColor, FillColor = c.FillColor });
            return copy;
        }
    }

    public abstract partial class Base
    {
        public Restrictions Restrictions { get; set; }

        public bool HasRestriction(Restrictions restriction) => (Restrictions & restriction) != 0;
    }

    public abstract partial class ReportComponentBase
    {
        private Border border;
        private Hyperlink hyperlink;

        public Border Border
        {
            get => border ?? (border = new Border());
            set => border = value;
        }

        // the border as the report file keeps it
        public BorderLines BorderLines { get => Border.Lines; set => Border.Lines = value; }
        public Color BorderColor { get => Border.Color; set => Border.Color = value; }
        public float BorderWidth { get => Border.Width; set => Border.Width = value; }
        public LineStyle BorderStyle { get => Border.Style; set => Border.Style = value; }

        /// <summary>The fill: a solid fill of FillColor; changing its color changes the object's.</summary>
        public FillBase Fill
        {
            get => new SolidFill(FillColor) { Changed = c => FillColor = c };
            set => FillColor = (value as SolidFill)?.Color ?? Color.Transparent;
        }

        public Hyperlink Hyperlink => hyperlink ?? (hyperlink = new Hyperlink());

        public string HyperlinkValue { get => Hyperlink.Value; set => Hyperlink.Value = value; }

        public bool CanGrow { get; set; }
        public bool CanShrink { get; set; }
        public bool GrowToBottom { get; set; }
    }

    public partial class TextObject
    {
        private ConditionCollection highlight;

        public bool Underline { get; set; }

        /// <summary>The angle of the text, in degrees.</summary>
        public int Angle { get; set; }

        /// <summary>The .NET format string values are shown with; empty shows them as they are.</summary>
        public string Format { get; set; } = "";

        /// <summary>The text's fill: a solid fill of TextColor.</summary>
        public FillBase TextFill
        {
            get => new SolidFill(TextColor);
            set => TextColor = (value as SolidFill)?.Color ?? Color.Black;
        }

        /// <summary>The highlight conditions; the report file keeps them, the stand-in engine does not apply them.</summary>
        public ConditionCollection Highlight
        {
            get => highlight ?? (highlight = new ConditionCollection());
            set => highlight = value;
        }
    }
}
