/*
 * An owner-drawn list of style names headed by one fixed entry that is not a style.
 * SetStyleRegistry stores a style collection and refills the items with that fixed entry followed
 * by each style's name. OnDrawItem draws an image and text for each row, taking the image from the
 * collection when the row's name is found there and from resources otherwise. The updating flag
 * lets SetSelectedName move the selection without raising SelectionChanged.
 */
using System;
using System.Windows.Forms;

namespace App.Designer.StyleList
{
	internal class StyleListBox : ListBox
	{
		private bool updating;

		private FastReport.StyleCollection styles;

		private EventHandler selectionChanged;

		public event EventHandler SelectionChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this.selectionChanged = (EventHandler)Delegate.Combine(this.selectionChanged, value);
			}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this.selectionChanged = (EventHandler)Delegate.Remove(this.selectionChanged, value);
			}
		}

		public StyleListBox()
		{
			base.DrawMode = DrawMode.OwnerDrawFixed;
			this.ItemHeight = 19;
			this.IntegralHeight = false;
			this.Size = new System.Drawing.Size(150, 300);
		}

		public string GetSelectedName()
		{
			// Index 0 holds the fixed entry, so both that entry and no selection (-1) return an
			// empty string.
			if (this.SelectedIndex < 1)
			{
				return "";
			}
			return (string)base.Items[this.SelectedIndex];
		}

		public void SetSelectedName(string name)
		{
			this.updating = true;
			int num = base.Items.IndexOf(name);
			// A name that isn't in the list selects the fixed entry at index 0.
			this.SelectedIndex = ((num == -1) ? 0 : num);
			this.updating = false;
		}

		public FastReport.StyleCollection GetStyleRegistry()
		{
			return this.styles;
		}

		public void SetStyleRegistry(FastReport.StyleCollection registry)
		{
			this.styles = registry;
			// A null registry is stored, but the existing items are left in place.
			if (registry != null)
			{
				this.RefreshItems();
			}
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			_ = e.Graphics;
			if (e.Index >= 0)
			{
				string text = (string)base.Items[e.Index];
				// A row whose name isn't in the collection, such as the fixed entry, gets a fixed
				// resource image. A name that is found keeps the collection's image, and its
				// display text is replaced by a resource lookup on a prefixed key.
				int num = this.styles.IndexOf(text);
				if (num != -1)
				{
					text = FastReport.Utils.Res.Get(EncodedStrings.gv("") + text);
				}
				System.Drawing.Image image = ((num == -1) ? FastReport.Utils.Res.GetImage(76) : this.GetStyleRegistry().GetImage(num));
				e.Graphics.DrawImage(image, e.Bounds.X + 2, e.Bounds.Y + 1);
				System.Drawing.Brush brush = new System.Drawing.SolidBrush(e.ForeColor);
				try
				{
					// The text starts 24 pixels in, past the image drawn at X+2, and is centred
					// vertically with integer division; for example, a row height of 19 and a font
					// height of 13 place it 3 pixels down.
					e.Graphics.DrawString(text, e.Font, brush, (float)(e.Bounds.X + 24), (float)(e.Bounds.Y + (e.Bounds.Height - TextMeasurement.TextMetrics.DefaultFontHeight) / 2));
				}
				finally
				{
					if (brush != null)
					{
						((IDisposable)brush).Dispose();
					}
				}
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
			// The event is suppressed while SetSelectedName is changing the index.
			if (!this.updating && this.selectionChanged != null)
			{
				this.selectionChanged(this, EventArgs.Empty);
			}
		}

		private void RefreshItems()
		{
			base.Items.Clear();
			base.Items.Add(FastReport.Utils.Res.Get(EncodedStrings.gv("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABiAGEAcgAsAFMAdAB5AGwAZQAsAE4AbwBTAHQAeQBsAGUA")));
			foreach (FastReport.Style item in this.styles)
			{
				base.Items.Add(item.Name);
			}
		}
	}
}
