/*
 * Builds a designer context menu with a size-mode submenu for the selected picture objects. The
 * constructor has a PictureSizeHelper collect the selection, creates a parent item and five mode
 * items, and inserts the parent ahead of the cut item. The modes are enabled only when pictures
 * were found, and their checks mirror the first picture's SizeMode. Each click handler asks the
 * helper to apply one mode to the collected pictures and then calls the base Change.
 */
using System;
using System.Windows.Forms;
using FastReport.DevComponents.DotNetBar;
using FastReport;
using FastReport.Design;
using FastReport.Utils;
using PictureSizing;

namespace App.Designer.PictureMenus
{
	internal class PictureSizeMenu : ReportComponentBaseMenu
	{
		public ButtonItem SizeModeItem;

		public ButtonItem AutoSizeItem;

		public ButtonItem CenterImageItem;

		public ButtonItem NormalItem;

		public ButtonItem StretchImageItem;

		public ButtonItem ZoomItem;

		private PictureSizeHelper pictureHelper;

		public PictureSizeMenu(FastReport.Design.Designer designer)
			: base(designer)
		{
			this.pictureHelper = new PictureSizeHelper(base.Designer);
			// Collection must run before HasPictures and GetFirstPicture below, because both read
			// the selection that the helper captured when the menu was built.
			this.pictureHelper.CollectSelectedPictures();
			MyRes myRes = new MyRes(EncodedStrings.gv("QwBvAG0AcABvAG4AZQBuAHQATQBlAG4AdQAsAFAAaQBjAHQAdQByAGUATwBiAGoAZQBjAHQA"));
			this.SizeModeItem = CreateMenuItem(myRes.Get(EncodedStrings.gv("UwBpAHoAZQBNAG8AZABlAA==")));
			this.SizeModeItem.BeginGroup = true;
			this.AutoSizeItem = CreateMenuItem(myRes.Get(EncodedStrings.gv("QQB1AHQAbwBTAGkAegBlAA==")), OnAutoSizeClick);
			this.CenterImageItem = CreateMenuItem(myRes.Get(EncodedStrings.gv("")), OnCenterImageClick);
			this.NormalItem = CreateMenuItem(myRes.Get(EncodedStrings.gv("")), OnNormalClick);
			this.StretchImageItem = CreateMenuItem(myRes.Get(EncodedStrings.gv("UwB0AHIAZQB0AGMAaABJAG0AYQBnAGUA")), OnStretchImageClick);
			this.ZoomItem = CreateMenuItem(myRes.Get(EncodedStrings.gv("WgBvAG8AbQA=")), OnZoomClick);
			// Inserting at the cut item's index places the size-mode group just above it, and
			// BeginGroup starts a new group at that point.
			int num = base.Items.IndexOf(miCut);
			base.Items.Insert(num, this.SizeModeItem);
			this.SizeModeItem.SubItems.AddRange(new BaseItem[5] { AutoSizeItem, CenterImageItem, NormalItem, StretchImageItem, ZoomItem });
			bool enabled = this.pictureHelper.HasPictures();
			this.AutoSizeItem.Enabled = enabled;
			this.CenterImageItem.Enabled = enabled;
			this.NormalItem.Enabled = enabled;
			this.StretchImageItem.Enabled = enabled;
			this.ZoomItem.Enabled = enabled;
			// With no pictures, every mode stays unchecked as well as disabled. Only the first
			// picture's mode is shown, so a mixed selection checks one item even when the other
			// pictures differ.
			if (enabled)
			{
				System.Windows.Forms.PictureBoxSizeMode sizeMode = this.pictureHelper.GetFirstPicture().SizeMode;
				this.AutoSizeItem.Checked = sizeMode == System.Windows.Forms.PictureBoxSizeMode.AutoSize;
				this.CenterImageItem.Checked = sizeMode == System.Windows.Forms.PictureBoxSizeMode.CenterImage;
				this.NormalItem.Checked = sizeMode == System.Windows.Forms.PictureBoxSizeMode.Normal;
				this.StretchImageItem.Checked = sizeMode == System.Windows.Forms.PictureBoxSizeMode.StretchImage;
				this.ZoomItem.Checked = sizeMode == System.Windows.Forms.PictureBoxSizeMode.Zoom;
			}
		}

		private void OnAutoSizeClick(object sender, EventArgs e)
		{
			this.pictureHelper.SetSizeMode(System.Windows.Forms.PictureBoxSizeMode.AutoSize);
			// Every handler follows the same two steps: apply the mode through the helper, then
			// call Change.
			base.Change();
		}

		private void OnCenterImageClick(object sender, EventArgs e)
		{
			this.pictureHelper.SetSizeMode(System.Windows.Forms.PictureBoxSizeMode.CenterImage);
			base.Change();
		}

		private void OnNormalClick(object sender, EventArgs e)
		{
			this.pictureHelper.SetSizeMode(System.Windows.Forms.PictureBoxSizeMode.Normal);
			base.Change();
		}

		private void OnStretchImageClick(object sender, EventArgs e)
		{
			this.pictureHelper.SetSizeMode(System.Windows.Forms.PictureBoxSizeMode.StretchImage);
			base.Change();
		}

		private void OnZoomClick(object sender, EventArgs e)
		{
			this.pictureHelper.SetSizeMode(System.Windows.Forms.PictureBoxSizeMode.Zoom);
			base.Change();
		}
	}
}
