// Stand-in for the missing report designer: the base of designer toolbars made on a ToolStrip, and
// the text toolbar's parts: the text style actions on the selected text objects, the font name and
// size boxes, the color picker button, the highlight dialog and the angle picker.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design.Toolbars
{
    /// <summary>A designer toolbar on a ToolStrip; it follows the selection and handles the designer's keys.</summary>
    internal class ToolbarBase : ToolStrip, IDesignerPlugin
    {
        /// <summary>Shows or hides the toolbar's items.</summary>
        protected ToolStripDropDownButton btnAddOrRemove;

        public ToolbarBase(Designer designer)
        {
            Designer = designer;
            GripStyle = ToolStripGripStyle.Hidden;
            btnAddOrRemove = new ToolStripDropDownButton("»") { DisplayStyle = ToolStripItemDisplayStyle.Text };
            btnAddOrRemove.DropDownOpening += (s, e) =>
            {
                btnAddOrRemove.DropDownItems.Clear();
                foreach (ToolStripItem item in Items.Cast<ToolStripItem>().Where(i => i != btnAddOrRemove && !(i is ToolStripSeparator)))
                {
                    ToolStripMenuItem mi = new ToolStripMenuItem(item.ToolTipText ?? item.Text) { Checked = item.Available, CheckOnClick = true };
                    mi.CheckedChanged += (s2, e2) => item.Available = mi.Checked;
                    btnAddOrRemove.DropDownItems.Add(mi);
                }
            };
            btnAddOrRemove.DropDownItems.Add(new ToolStripMenuItem());
        }

        public Designer Designer { get; }

        /// <summary>Whether the toolbar is shown when the designer first starts.</summary>
        public bool ShowAtFirstStart { get; set; }

        /// <summary>Enables or disables the toolbar's items.</summary>
        protected void SetState(bool enabled)
        {
            foreach (ToolStripItem item in Items)
                item.Enabled = enabled;
        }

        public virtual void SelectionChanged() { }
        public virtual void UpdateContent() { }
        public virtual void Lock() { }
        public virtual void Unlock() { }
        public virtual void Localize() { }
        public virtual void UpdateUIStyle() => BackColor = UIStyleUtils.GetControlColor(Designer.UIStyle);

        /// <summary>Keeps whether the toolbar is shown in the designer's settings.</summary>
        public virtual void SaveState() => Config.Root.FindItem("Designer").FindItem("Toolbars").SetProp(Name, Visible ? "1" : "0");

        public virtual void RestoreState() => Visible = Config.Root.FindItem("Designer").FindItem("Toolbars").GetProp(Name) != "0";

        /// <summary>Puts the toolbar at its place in the designer.</summary>
        public virtual void ShowAtDefaultPosition() => Designer.TopPanel.Join(this, 0);

        /// <summary>Handles a key the designer got.</summary>
        public virtual void HandleKey(KeyEventArgs e) { }

        /// <summary>Gives a new object the formatting last set with the toolbar.</summary>
        public virtual void ApplyLastFormatting(Base obj) { }
    }

    /// <summary>The text style actions on the selected text objects.</summary>
    internal class TextStyleController
    {
        private readonly Designer designer;
        private List<TextObject> objects = new List<TextObject>();

        public TextStyleController(Designer designer) { this.designer = designer; }

        /// <summary>Collects the selected text objects that may be modified.</summary>
        public void Refresh() =>
            objects = designer.SelectedObjects.OfType<TextObject>().Where(t => !t.HasRestriction(Restrictions.DontModify)).ToList();

        public bool IsEnabled() => objects.Count > 0;

        public TextObject GetTextObject() => objects[0];

        public void SetFontName(string name) => objects.ForEach(t => t.FontName = name);

        public void SetFontSize(float size) => objects.ForEach(t => t.FontSize = size);

        public void SetFontStyle(FontStyle style, bool on)
        {
            foreach (TextObject t in objects)
            {
                if (style == FontStyle.Bold)
                    t.Bold = on;
                if (style == FontStyle.Italic)
                    t.Italic = on;
                if (style == FontStyle.Underline)
                    t.Underline = on;
            }
        }

        public void SetHorzAlign(HorzAlign align) => objects.ForEach(t => t.HorzAlign = align);

        public void SetVertAlign(VertAlign align) => objects.ForEach(t => t.VertAlign = align);

        public void SetTextColor(Color color) => objects.ForEach(t => t.TextFill = new SolidFill(color));

        public void SetHighlight(ConditionCollection highlight) => objects.ForEach(t => t.Highlight = highlight.Clone());

        public void SetAngle(int angle) => objects.ForEach(t => t.Angle = angle);
    }

    /// <summary>A box of the installed font names; the fonts last picked are kept.</summary>
    internal class FontNameBox : n.OwnerDrawToolStripComboBox
    {
        private bool updating;

        public FontNameBox()
        {
            Size = new Size(130, 23);
            Items.AddRange(FontFamily.Families.Select(f => (object)f.Name).ToArray());
            SelectedIndexChanged += (s, e) => Picked();
            ComboBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) Picked(); };
        }

        public event EventHandler SelectedFontChanged;

        public string FontName
        {
            get => Text;
            set
            {
                updating = true;
                Text = value;
                updating = false;
            }
        }

        /// <summary>The fonts last picked, separated by commas.</summary>
        public string RecentFonts { get; set; } = "";

        private void Picked()
        {
            if (updating)
                return;
            RecentFonts = string.Join(",", new[] { FontName }.Concat(RecentFonts.Split(',').Where(f => f != "" && f != FontName)).Take(5));
            SelectedFontChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A box of font sizes; any size may be typed.</summary>
    internal class FontSizeBox : n.OwnerDrawToolStripComboBox
    {
        private bool updating;

        public FontSizeBox()
        {
            Size = new Size(50, 23);
            Items.AddRange(new object[] { "5", "6", "7", "8", "9", "10", "11", "12", "14", "16", "18", "20", "22", "24", "26", "28", "36", "48", "72" });
            SelectedIndexChanged += (s, e) => Picked();
            ComboBox.KeyDown += (s, e) => { if (e.KeyCode == Keys.Return) Picked(); };
        }

        public event EventHandler FontSizeChanged;

        public float FontSize
        {
            get => Converter.StringToFloat(Text, true);
            set
            {
                updating = true;
                Text = value.ToString();
                updating = false;
            }
        }

        private void Picked()
        {
            if (!updating && FontSize > 0)
                FontSizeChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>A button with a color: a click applies it, the drop-down picks another.</summary>
    internal class ColorPickerButton : ToolStripSplitButton
    {
        private static readonly Color[] colors = { Color.Black, Color.White, Color.Gray, Color.Red, Color.Orange, Color.Yellow, Color.Green,
            Color.Blue, Color.Purple };
        private readonly int imageIndex;
        private Color color;

        public ColorPickerButton(int imageIndex, Color color)
        {
            this.imageIndex = imageIndex;
            Color = color;
            foreach (Color c in colors)
                DropDownItems.Add(new ToolStripMenuItem(c.Name, null, (s, e) => Pick(c)));
            DropDownItems.Add(new ToolStripMenuItem(Res.Get("Designer,Toolbar,Color,MoreColors"), null, (s, e) =>
            {
                using (ColorDialog dialog = new ColorDialog { Color = Color, FullOpen = true })
                    if (dialog.ShowDialog() == DialogResult.OK)
                        Pick(dialog.Color);
            }));
        }

        /// <summary>The color, drawn as a bar under the button's picture.</summary>
        public Color Color
        {
            get => color;
            set
            {
                color = value;
                Bitmap image = new Bitmap(Res.GetImage(imageIndex));
                using (Graphics g = Graphics.FromImage(image))
                using (Brush brush = new SolidBrush(value))
                    g.FillRectangle(brush, 0, 12, 16, 4);
                Image = image;
            }
        }

        private void Pick(Color c)
        {
            Color = c;
            OnButtonClick(EventArgs.Empty);
        }
    }
}

namespace FastReport.TypeEditors
{
    /// <summary>Edits the highlight conditions of a text: an expression and the colors it gives.</summary>
    internal class HighlightDialog : Form
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Left, Width = 160 };
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, ToolbarVisible = false, HelpVisible = false };
        private ConditionCollection conditions = new ConditionCollection();

        public HighlightDialog(Report report)
        {
            Text = Res.Get("Forms,HighlightEditor");
            Size = new Size(460, 320);
            StartPosition = FormStartPosition.CenterParent;
            list.SelectedIndexChanged += (s, e) => grid.SelectedObject = list.SelectedItem;
            grid.PropertyValueChanged += (s, e) => list.Items[list.SelectedIndex] = list.SelectedItem;
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button ok = new Button { Text = Res.Get("Buttons,OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel };
            Button add = new Button { Text = Res.Get("Buttons,Add") };
            Button delete = new Button { Text = Res.Get("Buttons,Delete") };
            add.Click += (s, e) => list.SelectedIndex = list.Items.Add(new HighlightCondition());
            delete.Click += (s, e) => { if (list.SelectedIndex >= 0) list.Items.RemoveAt(list.SelectedIndex); };
            buttons.Controls.AddRange(new Control[] { cancel, ok, delete, add });
            Controls.Add(grid);
            Controls.Add(list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public void SetHighlight(ConditionCollection value)
        {
            conditions = value.Clone();
            list.Items.Clear();
            list.Items.AddRange(conditions.ToArray());
        }

        public ConditionCollection GetHighlight()
        {
            conditions = new ConditionCollection();
            conditions.AddRange(list.Items.Cast<HighlightCondition>());
            return conditions;
        }
    }

    /// <summary>A drop-down of text angles.</summary>
    internal class AnglePicker
    {
        private readonly ContextMenuStrip menu = new ContextMenuStrip();
        private int angle;

        public AnglePicker(Design.Designer designer)
        {
            for (int a = 0; a < 360; a += 45)
            {
                int value = a;
                menu.Items.Add(new ToolStripMenuItem(a + "°", null, (s, e) =>
                {
                    angle = value;
                    AngleChanged?.Invoke(this, EventArgs.Empty);
                }) { Tag = a });
            }
            menu.Closed += (s, e) => menu.BeginInvoke(new MethodInvoker(menu.Dispose));
        }

        public event EventHandler AngleChanged;

        public void SetAngle(int value)
        {
            angle = value;
            foreach (ToolStripMenuItem mi in menu.Items)
                mi.Checked = (int)mi.Tag == value;
        }

        public int GetAngle() => angle;

        public void Show(Control control, int x, int y) => menu.Show(control, x, y);
    }
}
