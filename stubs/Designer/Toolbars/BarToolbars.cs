// Stand-in for the missing report designer: the base of toolbars made of the bundled toolbar
// library's items, the color, line width and line style items they hold, the dock area toolbars
// join, and the border and fill actions on the selected report objects.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace FastReport.Design.StandardDesigner
{
    /// <summary>A designer toolbar of the bundled library's items; it follows the selection.</summary>
    internal class ToolbarBase : Bar, IDesignerPlugin
    {
        public ToolbarBase(Designer designer)
        {
            Designer = designer;
        }

        public Designer Designer { get; }

        protected ButtonItem CreateButton(string name, Image image, EventHandler click)
        {
            ButtonItem item = new ButtonItem(name, "") { Image = image };
            if (click != null)
                item.Click += click;
            return item;
        }

        /// <summary>The item that shows or hides the toolbar's other items.</summary>
        protected BaseItem CreateCustomizeItem() => new CustomizeItem(this);

        /// <summary>Sets an item's text, shown as its tooltip.</summary>
        protected void SetItemText(BaseItem item, string text) => item.Text = text;

        public virtual void SelectionChanged() { }
        public virtual void UpdateContent() { }
        public virtual void Lock() { }
        public virtual void Unlock() { }
        public virtual void Localize() { }
        public virtual void UpdateUIStyle() { }
        public virtual void SaveState() { }
        public virtual void RestoreState() { }

        /// <summary>A drop-down of the toolbar's items, each checked while it is shown.</summary>
        private class CustomizeItem : BaseItem
        {
            private readonly ToolbarBase bar;

            public CustomizeItem(ToolbarBase bar) { this.bar = bar; }

            protected override ToolStripItem CreateHost()
            {
                ToolStripDropDownButton host = new ToolStripDropDownButton("»") { DisplayStyle = ToolStripItemDisplayStyle.Text };
                host.DropDownOpening += (s, e) =>
                {
                    host.DropDownItems.Clear();
                    foreach (BaseItem item in bar.Items.Cast<BaseItem>().Where(i => i != this))
                    {
                        ToolStripMenuItem mi = new ToolStripMenuItem(item.Text == "" ? item.Name : item.Text) { Checked = item.Visible, CheckOnClick = true };
                        mi.CheckedChanged += (s2, e2) => item.Visible = mi.Checked;
                        host.DropDownItems.Add(mi);
                    }
                };
                host.DropDownItems.Add(new ToolStripMenuItem());
                return host;
            }
        }
    }

    /// <summary>The area above the document where toolbars dock, line by line.</summary>
    internal class DockArea
    {
        private readonly Control area;

        public DockArea(Control area) { this.area = area; }

        /// <summary>Puts a toolbar into the area.</summary>
        public void Join(Control bar, int line)
        {
            if (bar is Bar b)
                b.Size = b.Strip.PreferredSize;
            area.Controls.Add(bar);
        }
    }
}

namespace FastReport.Design
{
    /// <summary>The selected report objects, as the border and fill toolbar sets them.</summary>
    internal class SelectedReportComponents
    {
        private readonly Designer designer;

        public SelectedReportComponents(Designer designer) { this.designer = designer; }

        private List<ReportComponentBase> Modifiable =>
            designer.SelectedObjects.OfType<ReportComponentBase>().Where(c => !c.HasRestriction(Restrictions.DontModify)).ToList();

        public ReportComponentBase First => designer.SelectedObjects.OfType<ReportComponentBase>().FirstOrDefault();

        /// <summary>Whether there are objects to set.</summary>
        public bool Enabled => Modifiable.Count > 0;

        /// <summary>Whether the objects' border is one line that cannot be set side by side.</summary>
        public bool SimpleBorder => false;

        public bool BorderEnabled => true;

        public bool FillEnabled => true;

        private void Change()
        {
            designer.SetModified(null, "Change");
        }

        /// <summary>Shows or hides border lines.</summary>
        public void ToggleLine(BorderLines lines, bool toggle)
        {
            foreach (ReportComponentBase c in Modifiable)
                c.Border.Lines = toggle ? c.Border.Lines | lines : c.Border.Lines & ~lines;
            Change();
        }

        public void SetLineColor(Color color)
        {
            Modifiable.ForEach(c => c.Border.Color = color);
            Change();
        }

        /// <summary>Fills the objects with a color.</summary>
        public void SetColor(Color color)
        {
            Modifiable.ForEach(c => c.Fill = new SolidFill(color));
            Change();
        }

        public void SetWidth(float width)
        {
            Modifiable.ForEach(c => c.Border.Width = width);
            Change();
        }

        public void SetLineStyle(LineStyle style)
        {
            Modifiable.ForEach(c => c.Border.Style = style);
            Change();
        }

        /// <summary>Asks for the fill (a color) and fills the objects with it.</summary>
        public void InvokeFillEditor()
        {
            using (ColorDialog dialog = new ColorDialog { Color = (First.Fill as SolidFill)?.Color ?? Color.White, FullOpen = true })
                if (dialog.ShowDialog() == DialogResult.OK)
                    SetColor(dialog.Color);
        }

        /// <summary>Edits the first object's border and gives it to all objects.</summary>
        public void InvokeBorderEditor()
        {
            using (Forms.BorderEditorForm form = new Forms.BorderEditorForm { Border = First.Border })
                if (form.ShowDialog() == DialogResult.OK)
                {
                    Modifiable.ForEach(c => c.Border = form.Border);
                    Change();
                }
        }
    }
}

namespace ColorItems
{
    /// <summary>A toolbar button with a color: a click applies the color, its drop-down picks another.</summary>
    internal class ColorItem : ButtonItem
    {
        private static readonly Color[] colors = { Color.Transparent, Color.Black, Color.White, Color.Gray, Color.Red, Color.Orange,
            Color.Yellow, Color.Green, Color.Blue, Color.Purple };
        private readonly int imageIndex;
        private Color color;

        public ColorItem(int imageIndex, Color color)
        {
            this.imageIndex = imageIndex;
            SetColor(color);
        }

        /// <summary>Sets the color, drawn as a bar under the item's picture.</summary>
        public void SetColor(Color value)
        {
            color = value;
            Bitmap image = new Bitmap(Res.GetImage(imageIndex));
            using (Graphics g = Graphics.FromImage(image))
            using (Brush brush = new SolidBrush(value))
            {
                g.FillRectangle(brush, 0, 12, 16, 4);
                g.DrawRectangle(Pens.Gray, 0, 12, 15, 3);
            }
            Image = image;
        }

        public Color GetColor() => color;

        /// <summary>Takes the designer's style; the stand-in draws all styles alike.</summary>
        public void SetUIStyle(UIStyle style) { }

        protected override ToolStripItem CreateHost()
        {
            ToolStripSplitButton host = new ToolStripSplitButton();
            foreach (Color c in colors)
                host.DropDownItems.Add(new ToolStripMenuItem(c.Name, null, (s, e) => Pick(c)));
            host.DropDownItems.Add(new ToolStripMenuItem(Res.Get("Designer,Toolbar,Color,MoreColors"), null, (s, e) =>
            {
                using (ColorDialog dialog = new ColorDialog { Color = color, FullOpen = true })
                    if (dialog.ShowDialog() == DialogResult.OK)
                        Pick(dialog.Color);
            }));
            return host;
        }

        private void Pick(Color c)
        {
            SetColor(c);
            RaiseClick();
        }
    }
}

namespace LineWidthItems
{
    /// <summary>A toolbar drop-down of line widths.</summary>
    internal class WidthItem : ButtonItem
    {
        private static readonly float[] widths = { 0.25f, 0.5f, 1, 1.5f, 2, 3, 4, 5 };
        private float width = 1;

        /// <summary>A width was picked.</summary>
        public event EventHandler WidthSelected;

        public void SetValue(float value) => width = value;

        public float GetValue() => width;

        protected override ToolStripItem CreateHost()
        {
            ToolStripDropDownButton host = new ToolStripDropDownButton();
            host.DropDownOpening += (s, e) =>
            {
                foreach (ToolStripMenuItem mi in host.DropDownItems)
                    mi.Checked = (float)mi.Tag == width;
            };
            foreach (float w in widths)
                host.DropDownItems.Add(new ToolStripMenuItem(w.ToString(), null, (s, e) =>
                {
                    width = w;
                    WidthSelected?.Invoke(this, EventArgs.Empty);
                }) { Tag = w });
            return host;
        }
    }
}

namespace LineStyleItems
{
    /// <summary>A toolbar drop-down of line styles.</summary>
    internal class LineStyleItem : ButtonItem
    {
        private FastReport.LineStyle style;

        /// <summary>A style was picked.</summary>
        public event EventHandler StyleSelected;

        public void SetValue(FastReport.LineStyle value) => style = value;

        public FastReport.LineStyle GetValue() => style;

        protected override ToolStripItem CreateHost()
        {
            ToolStripDropDownButton host = new ToolStripDropDownButton();
            host.DropDownOpening += (s, e) =>
            {
                foreach (ToolStripMenuItem mi in host.DropDownItems)
                    mi.Checked = (FastReport.LineStyle)mi.Tag == style;
            };
            foreach (FastReport.LineStyle ls in Enum.GetValues(typeof(FastReport.LineStyle)))
                host.DropDownItems.Add(new ToolStripMenuItem(ls.ToString(), null, (s, e) =>
                {
                    style = ls;
                    StyleSelected?.Invoke(this, EventArgs.Empty);
                }) { Tag = ls });
            return host;
        }
    }
}
