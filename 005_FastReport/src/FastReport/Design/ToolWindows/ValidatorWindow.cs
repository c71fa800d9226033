/*
 * A designer tool window that runs Validator.ValidateReport on the active report and lists each
 * error in a three-column grid: a level icon, a name and a message. Selecting or clicking a row
 * makes the error's object the designer's selection. The list is rebuilt when the window becomes
 * visible, when UpdateContent runs while it is visible, and on Localize. The skipSelectChanged
 * flag mutes grid selection events during a rebuild. The widths of the two text columns and the
 * header height are stored in Config under a node named after the window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FastReport.Utils;

namespace FastReport.Design.ToolWindows
{
	public class ValidatorWindow : ToolWindowBase
	{
		private System.Windows.Forms.DataGridView gridView;
		private System.Windows.Forms.Splitter splitter;
		/// <summary>
		/// Set only while UpdateErrors clears and refills the rows, so selection events raised by
		/// that work do not change the designer's selection.
		/// </summary>
		private bool skipSelectChanged;

		/// <summary>
		/// Warning errors get their own icon, and every other level falls back to one default icon.
		/// </summary>
		private System.Drawing.Image GetImage(ValidationError.ErrorLevel level)
		{
			switch (level)
			{
				case ValidationError.ErrorLevel.Warning:
					return Res.GetImage(211, 96);
			}

			return Res.GetImage(80, 96);
		}

		void refreshButton_Click(object sender, EventArgs e)
		{
			UpdateErrors();
		}

		public ValidatorWindow(Designer designer) : base(designer)
		{
			ParentControl.VisibleChanged += ParentControl_VisibleChanged;

            // SaveState and RestoreState use this Name as their config key, so renaming it orphans
            // any saved layout.
            this.Name = "ValidatorWindow";

			skipSelectChanged = false;
            gridView = new DataGridView();
			gridView.Dock = DockStyle.Fill;
			gridView.ColumnHeadersHeight = 25;
			gridView.BackgroundColor = System.Drawing.Color.White;
			gridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			gridView.AllowUserToAddRows = false;
			gridView.AllowUserToDeleteRows = false;
			gridView.RowHeadersVisible = false;
			gridView.SelectionChanged += GridView_SelectionChanged;
			// CellClick goes to the same handler, so clicking a row that is already selected still
			// selects its object again, even though SelectionChanged does not fire.
			gridView.CellClick += GridView_SelectionChanged;

			// Column indexes are fixed from here on: 0 is the icon, 1 is the name, 2 is the
			// message. Localize, SaveState and RestoreState all address columns by these numbers.
			DataGridViewImageCell imageCell = new DataGridViewImageCell();
			gridView.Columns.Add(new DataGridViewColumn(imageCell));
			gridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.DisplayedCells;
			gridView.Columns[0].MinimumWidth = 24;
			gridView.Columns[0].ReadOnly = true;
			gridView.Columns[0].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;

			DataGridViewTextBoxCell textCell = new DataGridViewTextBoxCell();
			gridView.Columns.Add(new DataGridViewColumn(textCell));
			gridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			gridView.Columns[1].ReadOnly = true;

			textCell = new DataGridViewTextBoxCell();
			gridView.Columns.Add(new DataGridViewColumn(textCell));
			gridView.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			gridView.Columns[2].ReadOnly = true;

			splitter = new System.Windows.Forms.Splitter();
			splitter.Dock = DockStyle.Bottom;
			splitter.Visible = true;

			ParentControl.Controls.AddRange(new Control[] { gridView, splitter });

			UpdateDpiDependencies();
			// Localize ends by calling UpdateErrors, so the grid is filled once the constructor
			// finishes.
			Localize();
		}

		private void ParentControl_VisibleChanged(object sender, EventArgs e)
		{
			if (ParentControl.Visible)
				UpdateErrors();
		}

		void GridView_SelectionChanged(object sender, EventArgs e)
		{
			if (skipSelectChanged)
				return;
			// Nothing is selected, for example right after the rows are cleared, so the designer
			// selection is left alone.
			if (gridView.SelectedRows.Count == 0)
				return;

			Designer.SelectedObjects.Clear();
			// The Tag was set by UpdateErrors. Its Object replaces the whole designer selection,
			// and SelectionChanged(null) announces the change.
			ValidationError error = gridView.SelectedRows[0].Tag as ValidationError;

			Designer.SelectedObjects.Add(error.Object);
			Designer.SelectionChanged(null);
		}

		public void UpdateErrors()
		{
			List<ValidationError> list = Validator.ValidateReport(Designer.ActiveReport);
			// A null result keeps the rows from the previous run.
			if (list == null)
				return;

			skipSelectChanged = true;
			gridView.Rows.Clear();

			foreach (ValidationError err in list)
			{
				gridView.Rows.Add(new object[] { GetImage(err.Level), err.Name, err.Message });
				// Rows are only appended, so RowCount - 1 is the row just added.
				gridView.Rows[gridView.RowCount - 1].Tag = err as object;
			}

			skipSelectChanged = false;
		}

		public override void UpdateContent()
		{
			base.UpdateContent();

			// A hidden window skips validation. ParentControl_VisibleChanged refreshes it once it
			// is shown again.
			if (ParentControl.Visible)
				UpdateErrors();
		}

		public override void UpdateUIStyle()
		{
			base.UpdateUIStyle();

			splitter.BackColor = UIStyleUtils.GetControlColor(Designer.UIStyle);
		}

		public override void Localize()
		{
			base.Localize();

			MyRes res = new MyRes("Designer,ToolWindow,Validator");
			this.Text = res.Get("");
			gridView.Columns[1].HeaderText = res.Get("Name");
			gridView.Columns[2].HeaderText = res.Get("Message");

			UpdateErrors();
		}

		public override void UpdateDpiDependencies()
		{
			base.UpdateDpiDependencies();
			this.Image = UIUtils.GetImage(Designer, 70);
		}

		public override void SaveState()
		{
            XmlItem item = Config.Root.FindItem("Designer").FindItem(this.Name);
            // Column 0 sizes itself to the displayed cells, so only columns 1 and 2 and the header
            // height are stored, as integer strings.
            item.SetProp("GridViewColumn1Width", gridView.Columns[1].Width.ToString());
            item.SetProp("GridViewColumn2Width", gridView.Columns[2].Width.ToString());
            item.SetProp("GridViewHeadersHeight", gridView.ColumnHeadersHeight.ToString());
		}

		public override void RestoreState()
		{
            XmlItem item = Config.Root.FindItem("Designer").FindItem(this.Name);
            string sValue = item.GetProp("GridViewColumn1Width");
			// An empty value keeps the size set in the constructor. Any other value goes through
			// int.Parse, which expects the integer text written by SaveState.
			if (sValue != "")
				gridView.Columns[1].Width = int.Parse(sValue);

            sValue = item.GetProp("GridViewColumn2Width");
			if (sValue != "")
				gridView.Columns[2].Width = int.Parse(sValue);

            sValue = item.GetProp("GridViewHeadersHeight");
			if (sValue != "")
				gridView.ColumnHeadersHeight = int.Parse(sValue);
		}
	}
}
