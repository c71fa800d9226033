/*
 * Context menu for a table cell in the designer. The constructor takes the first selected object
 * as the cell and its table as the cell's grandparent. It builds six buttons and enables Merge and
 * Paste from the selection and the table clipboard. Each handler edits the cell, the selected
 * cells or the table, then calls Change; Copy alone leaves the table unchanged and skips it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using FastReport;
using FastReport.Design.ToolWindows;
using FastReport.DevComponents.DotNetBar;
using FastReport.Utils;

namespace TableMenus
{
    class TableCellContextMenu : ContextMenus.DesignerContextMenu
    {
        private FastReport.SelectedObjectCollection selection;
        private FastReport.Table.TableBase table;
        private FastReport.Table.TableCell cell;

        public ButtonItem FormatItem;
        public ButtonItem MergeCellsItem;
        public ButtonItem ClearTextItem;
        public ButtonItem CutItem;
        public ButtonItem CopyItem;
        public ButtonItem PasteItem;

        private void FormatClick(object sender, EventArgs e)
        {
            using (CellFormatDialogs.CellFormatDialog dialog = new CellFormatDialogs.CellFormatDialog())
            {
                dialog.LoadFormat(cell);
                if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    CellFormatCommands.CellFormatCommand command = new CellFormatCommands.CellFormatCommand(Designer);
                    command.CollectSelectedCells();
                    command.ApplyFormat(dialog.Formats);
                    Change();
                }
            }
        }

        private void MergeClick(object sender, EventArgs e)
        {
            // The checked state picks the action: checked merges the area into the cell, unchecked
            // resets the cell to one column and one row.
            if (MergeCellsItem.Checked)
            {
                Rectangle area = table.Csw10WIXVN();
                // Every cell in the area is reset to a single span, and all but the target are
                // emptied, so only the target's text survives and no old span overlaps the new
                // one. Example: X=1, Y=2, Width=2, Height=3 visits cells (1,2) to (2,4), then the
                // cell gets ColSpan 2 and RowSpan 3.
                for (int i = 0; i < area.Width; i++)
                {
                    for (int j = 0; j < area.Height; j++)
                    {
                        FastReport.Table.TableCell current = table[i + area.X, j + area.Y];
                        current.ColSpan = 1;
                        current.RowSpan = 1;
                        if (current != cell)
                            current.Text = "";
                    }
                }
                cell.ColSpan = area.Width;
                cell.RowSpan = area.Height;
                selection.Clear();
                selection.Add(cell);
            }
            else
            {
                cell.ColSpan = 1;
                cell.RowSpan = 1;
            }
            Change();
        }

        private void ClearTextClick(object sender, EventArgs e)
        {
            // Objects in the selection that are not table cells are skipped.
            foreach (FastReport.Base obj in selection)
            {
                if (obj is FastReport.Table.TableCell)
                    (obj as FastReport.Table.TableCell).Text = "";
            }
            Change();
        }

        private void CutClick(object sender, EventArgs e)
        {
            table.Clipboard.Cut(table.Csw10WIXVN());
            // Names are recreated after the clipboard changes the table's cells, as in PasteClick.
            table.CreateUniqueNames();
            Change();
        }

        private void CopyClick(object sender, EventArgs e)
        {
            table.Clipboard.Copy(table.Csw10WIXVN());
        }

        private void PasteClick(object sender, EventArgs e)
        {
            // The paste starts at the clicked cell's address, and the whole table is selected
            // afterwards.
            table.Clipboard.Paste(cell.Address);
            table.CreateUniqueNames();
            selection.Clear();
            selection.Add(table);
            Change();
        }

        public TableCellContextMenu(FastReport.Design.Designer designer) : base(designer)
        {
            selection = Designer.SelectedObjects;
            // Precondition: the first selected object is a table cell whose parent's parent is a
            // table, because both are used without a null check.
            cell = selection[0] as FastReport.Table.TableCell;
            table = cell.Parent.Parent as FastReport.Table.TableBase;
            FormatItem = CreateButton(null, Res.Get(string.Intern("Buttons,Format")), FormatClick);
            MergeCellsItem = CreateButton(Res.GetImage(217), Res.Get(string.Intern("Buttons,Merge")), MergeClick);
            MergeCellsItem.AutoCheckOnClick = true;
            ClearTextItem = CreateButton(Res.GetImage(82), Res.Get(string.Intern("Buttons,ClearText")), ClearTextClick);
            CutItem = CreateButton(Res.GetImage(5), Res.Get(string.Intern("Designer,Menu,Edit,Cut")), CutClick);
            CutItem.BeginGroup = true;
            CopyItem = CreateButton(Res.GetImage(6), Res.Get(string.Intern("Designer,Menu,Edit,Copy")), CopyClick);
            PasteItem = CreateButton(Res.GetImage(7), Res.Get(string.Intern("Designer,Menu,Edit,Paste")), PasteClick);
            // Merge is enabled when more than one object is selected, or when one cell already
            // spans more than one column or row. In the second case the item starts checked and
            // reads Unmerge; for example, a single cell with ColSpan 2 gives Enabled and Checked
            // both true.
            bool bIsSelectionMode = selection.Count > 1;
            bool bIsMergedCell = selection.Count == 1 && cell != null && (cell.ColSpan > 1 || cell.RowSpan > 1);
            MergeCellsItem.Enabled = bIsSelectionMode || bIsMergedCell;
            MergeCellsItem.Checked = bIsMergedCell;
            if (MergeCellsItem.Checked)
                MergeCellsItem.Text = Res.Get(string.Intern("Buttons,Unmerge"));
            PasteItem.Enabled = table.Clipboard.CanPaste();

            GetSubItems().AddRange(new BaseItem[] { FormatItem, MergeCellsItem, ClearTextItem, CutItem, CopyItem, PasteItem });
        }
    }
}
