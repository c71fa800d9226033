// Stand-in for the bundled toolbar library (FastReport.DevComponents.DotNetBar): toolbar items and
// the bar that shows them, on plain Windows Forms controls (a bar is a ToolStrip, an item its button).
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.DevComponents.DotNetBar
{
    /// <summary>Where a button's image stands beside its text.</summary>
    public enum eImagePosition { Left, Right, Top, Bottom }

    /// <summary>What a button shows.</summary>
    public enum eButtonStyle { Default, TextOnlyAlways, ImageAndText }

    /// <summary>An item of a bar: shown on the bar by a ToolStrip item.</summary>
    [ToolboxItem(false)]
    public abstract partial class BaseItem : Component
    {
        private string text = "";
        private bool enabled = true;
        private ToolStripItem host;

        public string Name { get; set; } = "";

        public string Text
        {
            get => text;
            set { text = value ?? ""; Update(); }
        }

        public bool Enabled
        {
            get => enabled;
            set { enabled = value; Update(); }
        }

        public event EventHandler Click;

        /// <summary>The ToolStrip item that shows this item; made when the item first goes on a bar.</summary>
        internal ToolStripItem Host
        {
            get
            {
                if (host == null)
                {
                    host = CreateHost();
                    host.Click += (s, e) => Click?.Invoke(this, e);
                    Update();
                }
                return host;
            }
        }

        protected abstract ToolStripItem CreateHost();

        /// <summary>Shows the item's properties on its ToolStrip item.</summary>
        protected virtual void Update(ToolStripItem item)
        {
            item.Text = text;
            item.Enabled = enabled;
        }

        protected void Update()
        {
            if (host != null)
                Update(host);
        }
    }

    /// <summary>A button of a bar: text, an image, or both.</summary>
    public partial class ButtonItem : BaseItem
    {
        private Image image;
        private Size imageFixedSize = Size.Empty;
        private eImagePosition imagePosition;
        private eButtonStyle buttonStyle;

        public ButtonItem() { }

        public ButtonItem(string name, string text)
        {
            Name = name;
            Text = text;
        }

        public Image Image
        {
            get => image;
            set { image = value; Update(); }
        }

        /// <summary>The size the image is drawn at; empty draws it at its own size.</summary>
        public Size ImageFixedSize
        {
            get => imageFixedSize;
            set { imageFixedSize = value; Update(); }
        }

        public eImagePosition ImagePosition
        {
            get => imagePosition;
            set { imagePosition = value; Update(); }
        }

        public eButtonStyle ButtonStyle
        {
            get => buttonStyle;
            set { buttonStyle = value; Update(); }
        }

        protected override ToolStripItem CreateHost() => new ToolStripButton();

        protected override void Update(ToolStripItem item)
        {
            base.Update(item);
            Image shown = image;
            if (image != null && !imageFixedSize.IsEmpty && image.Size != imageFixedSize)
                shown = new Bitmap(image, imageFixedSize);
            item.Image = shown;
            // the default style shows the image alone where there is one
            item.DisplayStyle = buttonStyle == eButtonStyle.TextOnlyAlways || shown == null ? ToolStripItemDisplayStyle.Text :
                buttonStyle == eButtonStyle.ImageAndText ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
            switch (imagePosition)
            {
                case eImagePosition.Left: item.TextImageRelation = TextImageRelation.ImageBeforeText; break;
                case eImagePosition.Right: item.TextImageRelation = TextImageRelation.TextBeforeImage; break;
                case eImagePosition.Top: item.TextImageRelation = TextImageRelation.ImageAboveText; break;
                case eImagePosition.Bottom: item.TextImageRelation = TextImageRelation.TextAboveImage; break;
            }
            item.ToolTipText = Text;
        }
    }

    /// <summary>The items of a bar or of a button's drop-down, in the order they are shown.</summary>
    public class SubItemsCollection : System.Collections.CollectionBase
    {
        private readonly Bar owner;

        public SubItemsCollection(Bar owner) { this.owner = owner; }

        public BaseItem this[int index] => (BaseItem)List[index];

        public void Add(BaseItem item) => List.Add(item);

        public void AddRange(BaseItem[] items)
        {
            foreach (BaseItem item in items)
                Add(item);
        }

        public void Insert(int index, BaseItem item) => List.Insert(index, item);

        public int IndexOf(BaseItem item) => List.IndexOf(item);

        public bool Contains(BaseItem item) => List.Contains(item);

        public void Remove(BaseItem item) => List.Remove(item);

        // a button's drop-down has no bar: its items are shown when it pops up
        protected override void OnInsertComplete(int index, object value) => owner?.Strip.Items.Insert(index, ((BaseItem)value).Host);

        protected override void OnRemoveComplete(int index, object value) => owner?.Strip.Items.Remove(((BaseItem)value).Host);

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            OnRemoveComplete(index, oldValue);
            OnInsertComplete(index, newValue);
        }

        protected override void OnClear() => owner?.Strip.Items.Clear();
    }

    /// <summary>A toolbar: a row of items.</summary>
    [ToolboxItem(false)]
    public class Bar : Control
    {
        internal ToolStrip Strip { get; } = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden };

        public SubItemsCollection Items { get; }

        public Bar()
        {
            Items = new SubItemsCollection(this);
            Controls.Add(Strip);
            Height = Strip.PreferredSize.Height;
        }
    }
}
