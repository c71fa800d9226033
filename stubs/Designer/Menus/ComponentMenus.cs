// Stand-in for the missing report designer: the family of context menus of report objects that the
// project's object menus build on. Each holds the common items (clipboard, order, growing, hyperlink)
// that the subclasses insert their own items among, hide or regroup; Change marks the report
// modified with an undo step.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Designer;
using FastReport.DevComponents.DotNetBar;
using FastReport.Table;
using FastReport.Utils;

namespace FastReport.Design
{
    /// <summary>The context menu of report objects: the items every object has.</summary>
    internal class ReportComponentBaseMenu
    {
        public ButtonItem miCut;
        public ButtonItem miCopy;
        public ButtonItem miPaste;
        public ButtonItem miDelete;
        public ButtonItem miBringToFront;
        public ButtonItem miSendToBack;
        public ButtonItem miCanGrow;
        public ButtonItem miCanShrink;
        public ButtonItem miGrowToBottom;
        public ButtonItem miHyperlink;

        public ReportComponentBaseMenu(Designer designer)
        {
            Designer = designer;
            Items = new SubItemsCollection(null);
            miCut = CreateMenuItem(Res.GetImage(5), Res.Get("Designer,Menu,Edit,Cut"), OnCut);
            miCut.BeginGroup = true;
            miCopy = CreateMenuItem(Res.GetImage(6), Res.Get("Designer,Menu,Edit,Copy"), OnCopy);
            miPaste = CreateMenuItem(Res.GetImage(7), Res.Get("Designer,Menu,Edit,Paste"), OnPaste);
            miDelete = CreateMenuItem(Res.GetImage(51), Res.Get("Designer,Menu,Edit,Delete"), OnDelete);
            miBringToFront = CreateMenuItem(Res.GetImage(14), Res.Get("Designer,Toolbar,Layout,BringToFront"), OnBringToFront);
            miBringToFront.BeginGroup = true;
            miSendToBack = CreateMenuItem(Res.GetImage(15), Res.Get("Designer,Toolbar,Layout,SendToBack"), OnSendToBack);
            miCanGrow = CreateFlagItem(Res.Get("ComponentMenu,Component,CanGrow"), c => c.CanGrow, (c, v) => c.CanGrow = v);
            miCanGrow.BeginGroup = true;
            miCanShrink = CreateFlagItem(Res.Get("ComponentMenu,Component,CanShrink"), c => c.CanShrink, (c, v) => c.CanShrink = v);
            miGrowToBottom = CreateFlagItem(Res.Get("ComponentMenu,Component,GrowToBottom"), c => c.GrowToBottom, (c, v) => c.GrowToBottom = v);
            miHyperlink = CreateMenuItem(Res.Get("ComponentMenu,Component,Hyperlink"), OnHyperlink);
            miHyperlink.BeginGroup = true;
            Items.AddRange(new BaseItem[] { miCut, miCopy, miPaste, miDelete, miBringToFront, miSendToBack, miCanGrow, miCanShrink, miGrowToBottom, miHyperlink });
            bool canModify = Selection.Any() && Selection.All(c => !c.HasRestriction(Restrictions.DontModify));
            miCut.Enabled = miDelete.Enabled = Selection.Any() && Selection.All(c => !c.HasRestriction(Restrictions.DontDelete));
            miCopy.Enabled = Selection.Any();
            miPaste.Enabled = PasteTarget != null && DesignerOperations.CanPaste();
            miBringToFront.Enabled = miSendToBack.Enabled = miHyperlink.Enabled = canModify;
        }

        public Designer Designer { get; }

        /// <summary>The menu's items, in the order they are shown.</summary>
        public SubItemsCollection Items { get; }

        /// <summary>The selected report objects the items act on.</summary>
        protected IEnumerable<ReportComponentBase> Selection => Designer.SelectedObjects.OfType<ReportComponentBase>();

        public ButtonItem CreateMenuItem(string text) => CreateMenuItem(null, text, null);

        public ButtonItem CreateMenuItem(string text, EventHandler click) => CreateMenuItem(null, text, click);

        public ButtonItem CreateMenuItem(Image image, string text, EventHandler click)
        {
            ButtonItem item = new ButtonItem { Text = text, Image = image };
            if (click != null)
                item.Click += click;
            return item;
        }

        /// <summary>A check item of a flag of the selected objects.</summary>
        protected ButtonItem CreateFlagItem<T>(string text, Func<T, bool> get, Action<T, bool> set) where T : Base
        {
            ButtonItem item = null;
            item = CreateMenuItem(text, (s, e) =>
            {
                foreach (T c in Designer.SelectedObjects.OfType<T>().Where(c => !c.HasRestriction(Restrictions.DontModify)))
                    set(c, item.Checked);
                Change();
            });
            item.AutoCheckOnClick = true;
            T first = Designer.SelectedObjects.OfType<T>().FirstOrDefault();
            item.Enabled = first != null && !first.HasRestriction(Restrictions.DontModify);
            item.Checked = first != null && get(first);
            return item;
        }

        private ButtonItem CreateFlagItem(string text, Func<ReportComponentBase, bool> get, Action<ReportComponentBase, bool> set) =>
            CreateFlagItem<ReportComponentBase>(text, get, set);

        /// <summary>Marks the report modified, with an undo step.</summary>
        public virtual void Change() => Designer.SetModified(null, "Change");

        /// <summary>Shows the menu at a point of a control.</summary>
        public ContextMenuStrip Show(Control control, Point location)
        {
            ContextMenuStrip menu = ContextMenuBar.CreateMenu(Items);
            menu.Show(control, location);
            return menu;
        }

        // objects that are moved to the front or back: not bands, not cells, not descriptors
        private IEnumerable<ReportComponentBase> Copyable => Selection.Where(c => !(c is BandBase) && c.Parent is BandBase);

        /// <summary>The band pasted objects go to: the selected band, or the band of the selected object.</summary>
        private BandBase PasteTarget => Designer.SelectedObjects.FirstOrDefault() as BandBase ?? Designer.SelectedObjects.FirstOrDefault()?.Parent as BandBase;

        private void OnCopy(object sender, EventArgs e)
        {
            DesignerOperations.Copy(Designer.Document.GetActivePage(), Designer.SelectedObjects);
            DesignerOperations.CheckCanPaste();
        }

        private void OnCut(object sender, EventArgs e)
        {
            OnCopy(sender, e);
            OnDelete(sender, e);
        }

        private void OnPaste(object sender, EventArgs e)
        {
            (Designer.Document.GetActivePageDesigner() as ReportDesigner.ScriptPages.ReportPageDesigner)?.Paste(PasteTarget);
            Change();
        }

        private void OnDelete(object sender, EventArgs e)
        {
            foreach (ReportComponentBase c in Selection.Where(c => !c.HasRestriction(Restrictions.DontDelete)).ToList())
                c.Delete();
            Designer.SelectedObjects.Clear();
            Change();
        }

        private void Move(bool toFront)
        {
            foreach (ReportComponentBase c in Copyable.ToList())
            {
                BandBase band = (BandBase)c.Parent;
                band.Objects.Remove(c);
                if (toFront)
                    band.Objects.Add(c);
                else
                {
                    band.Objects.Insert(0, c);
                    c.Parent = band;
                }
            }
            Change();
        }

        private void OnBringToFront(object sender, EventArgs e) => Move(true);

        private void OnSendToBack(object sender, EventArgs e) => Move(false);

        private void OnHyperlink(object sender, EventArgs e)
        {
            ReportComponentBase first = Selection.First();
            using (ObjectEditorForm form = new ObjectEditorForm(miHyperlink.Text, new Hyperlink { Value = first.Hyperlink.Value }))
            {
                if (form.ShowDialog() != DialogResult.OK)
                    return;
                foreach (ReportComponentBase c in Selection)
                    c.HyperlinkValue = ((Hyperlink)form.Value).Value;
                Change();
            }
        }
    }

    /// <summary>Edits an object's properties in a property grid.</summary>
    internal class ObjectEditorForm : Form
    {
        public ObjectEditorForm(string text, object value)
        {
            Text = text;
            Value = value;
            Size = new Size(360, 320);
            StartPosition = FormStartPosition.CenterParent;
            PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill, SelectedObject = value, ToolbarVisible = false };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            Button ok = new Button { Text = Res.Get("Buttons,OK"), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = Res.Get("Buttons,Cancel"), DialogResult = DialogResult.Cancel };
            buttons.Controls.AddRange(new Control[] { cancel, ok });
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        public object Value { get; }
    }
}

namespace FastReport.Design.StandardDesigner
{
    /// <summary>The context menu of objects that may break across pages.</summary>
    internal class BreakableComponentMenu : ReportComponentBaseMenu
    {
        public ButtonItem miCanBreak;

        public BreakableComponentMenu(Designer designer) : base(designer)
        {
            miCanBreak = CreateFlagItem<Base>(Res.Get("ComponentMenu,Component,CanBreak"),
                c => (c as BandBase)?.CanBreak ?? (c as TableBase)?.CanBreak ?? false,
                (c, v) => { if (c is BandBase b) b.CanBreak = v; if (c is TableBase t) t.CanBreak = v; });
            Items.Insert(Items.IndexOf(miCanShrink) + 1, miCanBreak);
        }
    }
}

namespace TableBaseMenus
{
    /// <summary>The context menu of tables and matrices.</summary>
    internal class DesignerExtensionBase : FastReport.Design.StandardDesigner.BreakableComponentMenu
    {
        /// <summary>Repeat the header rows on each page.</summary>
        public ButtonItem miRepeatHeaders;

        public DesignerExtensionBase(FastReport.Design.Designer designer) : base(designer)
        {
            miRepeatHeaders = CreateFlagItem<TableBase>(Res.Get("ComponentMenu,TableObject,RepeatHeaders"), t => t.RepeatHeaders, (t, v) => t.RepeatHeaders = v);
            miRepeatHeaders.BeginGroup = true;
            Items.Insert(Items.IndexOf(miCanGrow), miRepeatHeaders);
        }
    }
}
