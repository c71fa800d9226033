/*
 * Runs find and replace for a report designer in a small always-on-top tool window. When the
 * designer has no active report page, the search goes through the code editor's own Find and
 * selection. Otherwise it walks every object on the active page, matches the text of text and rich
 * objects with FindText, and selects or rewrites the object that matches. Init loads the search
 * histories and option checkboxes from static fields, and Done, run when the form closes, writes
 * them back, so later dialog instances in the same process start with them.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using FastReport.Utils;
using FastReport.Forms;
using FastReport.Controls;
using FastReport.Editor;
using FastReport.Preview;
using StringLiterals;
using CodeEditing;

namespace TextSearchDialogs
{
    internal class FindReplaceDialog : BaseDialogForm
    {

        private FastReport.Design.Designer designer;

        /// <summary>
        /// Backing value for Replace, whose setter also shows or hides the replace panels.
        /// </summary>
        private bool replace;
        /// <summary>
        /// Set by Init and cleared by the first DoFind call; it picks which not-found message is
        /// shown and is passed on to the code editor.
        /// </summary>
        private bool firstSearch;
        /// <summary>
        /// Position in the active page's AllObjects list where the next page search resumes.
        /// </summary>
        private int objectIndex;
        /// <summary>
        /// Static, so it is shared by all instances of the dialog; it stays null until some dialog
        /// has been closed once.
        /// </summary>
        private static string[] findHistory;
        private static string[] replaceHistory;
        private static bool lastMatchCase;
        private static bool lastMatchWholeWord;

        private System.ComponentModel.IContainer components;
        private Label lblFind;
        private ComboBox cbxFind;
        private GroupBox gbOptions;
        private CheckBox cbMatchWholeWord;
        private CheckBox cbMatchCase;
        private ComboBox cbxReplace;
        private Label lblReplace;
        private Button btnReplaceAll;
        private Button btnReplace;
        private Panel pnFind;
        private Panel pnReplace;
        private Panel pnOptions;
        private Button btnFindNext;
        private Panel pnFindButton;
        private Panel pnReplaceButtons;

        public bool Replace
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get {
                return replace;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            set
            {
                // PerformLayout must run before the Bottom values are read, because the panels are
                // docked Top and hiding one moves those below it. With replace shown,
                // pnReplaceButtons ends at 244, so the height is 248; the width is gbOptions.Right
                // 208 plus its Left 8, which gives 216.
                replace = value;
                pnReplace.Visible = value;
                pnReplaceButtons.Visible = value;
                this.PerformLayout();
                ClientSize = new Size(gbOptions.Right + gbOptions.Left, (value ? pnReplaceButtons.Bottom : pnFindButton.Bottom) + 4);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private List<CharacterRange> FindText(string text, int startIndex)
        {
            string findText = cbxFind.Text;
            bool matchCase = cbMatchCase.Checked;
            bool wholeWord = cbMatchWholeWord.Checked;
            List<CharacterRange> ranges = new List<CharacterRange>();
            // Characters that count as part of a word; with whole-word on, a hit next to one of
            // them is not reported.
            string wordChars = StringTable.Get(150244);
            while (startIndex < text.Length)
            {
                // Ordinal comparison, ignoring case unless Match Case is checked; the pattern is
                // re-read from the controls on each call.
                int index = text.IndexOf(findText, startIndex, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
                if (index >= 0)
                {
                    bool skip = false;
                    if (wholeWord)
                    {
                        // A hit is dropped if the character just before it or just after it is a
                        // word character; the start and end of the text count as boundaries.
                        if (index > 0 && wordChars.IndexOf(text[index - 1]) != -1)
                            skip = true;
                        if (index + findText.Length < text.Length && wordChars.IndexOf(text[index + findText.Length]) != -1)
                            skip = true;
                    }

                    if (!skip)
                        ranges.Add(new CharacterRange(index, findText.Length));
                    // The scan resumes after the whole hit even when it was skipped, so hits never
                    // overlap: searching "aaaa" for "aa" gives ranges at 0 and 2 only.
                    startIndex = index + findText.Length;
                }
                else
                    break;
            }
            return ranges;
        }

        /// <summary>
        /// Shared by all three buttons: replace swaps matched text for the replace box's text, and
        /// replaceAll keeps going until nothing more is found.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DoFind(bool replace, bool replaceAll)
        {
            bool found = false;
            // No active page means the search runs in the SyntaxEdit taken from the designer's
            // editor host rather than over report objects.
            if (designer.Document.GetActivePage() == null)
            {
                SyntaxEdit edit = (designer.Document.GetEditor() as EditorHost).Edit;
                if (firstSearch)
                    edit.FirstSearch = true;
                SearchOptions options = 0;
                if (cbMatchCase.Checked)
                    options |= SearchOptions.MatchCase;
                if (cbMatchWholeWord.Checked)
                    options |= SearchOptions.WholeWords;
                // If the current selection is exactly the find text, Replace swaps it in place
                // without searching again. Otherwise the loop asks the editor for the next match,
                // and for Replace it swaps that match at once.
                if (edit.Selection.SelectedText == cbxFind.Text && replace && !replaceAll)
                {
                    edit.Selection.SelectedText = cbxReplace.Text;
                    found = true;
                }
                else
                {
                    // Only Replace All goes round more than once; it stops when Find returns
                    // false.
                    while (true)
                    {
                        if (edit.Find(cbxFind.Text, options))
                        {
                            found = true;
                            if (replace)
                                edit.Selection.SelectedText = cbxReplace.Text;
                            if (!replaceAll)
                                break;
                        }
                        else
                            break;
                    }
                }
            }
            else
            {
                // Works on a copy of the page's objects, so editing object text inside the loop
                // does not alter the list that is being indexed.
                List<FastReport.Base> allObjects = new List<FastReport.Base>(designer.Document.GetActivePage().AllObjects);
                // objectIndex persists between calls, so Find Next continues with the object after
                // the last hit instead of rescanning the page; Replace All, and any search once
                // the end is passed, start again from the first object.
                if (replaceAll || objectIndex >= allObjects.Count)
                    objectIndex = 0;
                for (; objectIndex < allObjects.Count; objectIndex++)
                {
                    FastReport.Base obj = allObjects[objectIndex];
                    // Objects that are neither text nor rich objects are searched as an empty
                    // string, so they never match.
                    string text = "";
                    if (obj is FastReport.TextObject)
                        text = (obj as FastReport.TextObject).Text;
                    else if (obj is FastReport.RichObject)
                        text = (obj as FastReport.RichObject).Text;
                    List<CharacterRange> ranges = FindText(text, 0);
                    if (ranges.Count > 0)
                    {
                        found = true;
                        if (!replaceAll)
                        {
                            // Makes the matched object the designer's only selection and tells the
                            // designer that the selection has changed.
                            designer.SelectedObjects.Clear();
                            designer.SelectedObjects.Add(obj);
                            designer.SelectionChanged(null);
                        }

                        if (replace)
                        {
                            // Offset keeps later range starts correct after earlier edits change
                            // the length. For example, "ab-ab" with "ab" replaced by "xyz": ranges
                            // 0 and 3, the first edit gives "xyz-ab" with offset 1, and the second
                            // edit at 4 gives "xyz-xyz".
                            int offset = 0;
                            foreach (CharacterRange range in ranges)
                            {
                                text = text.Remove(range.First + offset, range.Length);
                                text = text.Insert(range.First + offset, cbxReplace.Text);
                                offset += cbxReplace.Text.Length - range.Length;
                            }
                            if (obj is FastReport.TextObject)
                                (obj as FastReport.TextObject).Text = text;
                            else if (obj is FastReport.RichObject)
                                (obj as FastReport.RichObject).Text = text;
                        }

                        if (!replaceAll)
                        {
                            // Moves past this object, so the next Find Next continues with a later
                            // object even if this one has more hits.
                            objectIndex++;
                            break;
                        }
                    }
                }
            }

            // Any replacement on either path marks the designer's report as modified.
            if (found && replace)
                designer.SetModified(null, StringTable.Get(16082));
            // The first search after opening and later searches show different messages when
            // nothing is found.
            if (firstSearch)
            {
                if (!found)
                    FRMessageBox.Information(Res.Get(StringTable.Get(150312)));
                firstSearch = false;
            }
            else
            {
                if (!found)
                    FRMessageBox.Information(Res.Get(StringTable.Get(150372)));
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void cbxFind_TextChanged(object sender, EventArgs e)
        {
            // An empty find box disables all three action buttons, so DoFind never runs with an
            // empty pattern from the UI.
            bool enabled = !string.IsNullOrEmpty(cbxFind.Text);
            btnFindNext.Enabled = enabled;
            btnReplace.Enabled = enabled;
            btnReplaceAll.Enabled = enabled;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnFindNext_Click(object sender, EventArgs e)
        {
            DoFind(false, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnReplace_Click(object sender, EventArgs e)
        {
            DoFind(true, false);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void btnReplaceAll_Click(object sender, EventArgs e)
        {
            DoFind(true, true);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FindReplaceDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set on the form, so Escape reaches this handler even while a child
            // control has focus.
            if (e.KeyData == Keys.Escape)
                Close();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FindReplaceDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            Done();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Init()
        {
            // Refills the combo drop-downs from the static histories that Done saved when an
            // earlier instance closed.
            if (findHistory != null)
            {
                foreach (string item in findHistory)
                {
                    cbxFind.Items.Add(item);
                }
            }
            if (replaceHistory != null)
            {
                foreach (string item in replaceHistory)
                {
                    cbxReplace.Items.Add(item);
                }
            }
            cbMatchCase.Checked = lastMatchCase;
            cbMatchWholeWord.Checked = lastMatchWholeWord;
            firstSearch = true;
            objectIndex = 0;
            // Calling the handler directly sets the button states for the initial find text before
            // the user types anything.
            cbxFind_TextChanged(this, EventArgs.Empty);
            // The form uses manual start position, so its position comes from this saved state.
            Config.RestoreFormState(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void Done()
        {
            // Builds each history from the current drop-down items plus the box's text if that
            // text is not already among them; the new entry goes at the end.
            List<string> items = new List<string>();
            foreach (object item in cbxFind.Items)
            {
                items.Add(item.ToString());
            }
            if (items.IndexOf(cbxFind.Text) == -1)
                items.Add(cbxFind.Text);
            findHistory = items.ToArray();

            items = new List<string>();
            foreach (object item in cbxReplace.Items)
            {
                items.Add(item.ToString());
            }
            if (items.IndexOf(cbxReplace.Text) == -1)
                items.Add(cbxReplace.Text);
            replaceHistory = items.ToArray();

            lastMatchCase = cbMatchCase.Checked;
            lastMatchWholeWord = cbMatchWholeWord.Checked;
            Config.SaveFormState(this);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override void Localize()
        {
            base.Localize();
            // MyRes resolves keys within one section; Get("") supplies the window title and the
            // other keys supply the control captions.
            MyRes res = new MyRes(StringTable.Get(150438));
            this.Text = res.Get("");
            lblFind.Text = res.Get(StringTable.Get(65600));
            lblReplace.Text = res.Get(StringTable.Get(51870));
            gbOptions.Text = res.Get(StringTable.Get(116172));
            cbMatchCase.Text = res.Get(StringTable.Get(150480));
            cbMatchWholeWord.Text = res.Get(StringTable.Get(150502));
            btnFindNext.Text = res.Get(StringTable.Get(150534));
            btnReplace.Text = res.Get(StringTable.Get(150554));
            btnReplaceAll.Text = res.Get(StringTable.Get(150578));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FindReplaceDialog(FastReport.Design.Designer designer)
        {
            // Order matters: InitializeComponent creates the controls that Localize labels and
            // that Init fills and restores state for.
            components = null;
            this.designer = designer;
            InitializeComponent();
            Localize();
            Init();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates five top-docked panels whose order is set by SetChildIndex, so pnFind ends up
        /// first and pnReplaceButtons last. It hides the base form's OK and Cancel buttons and
        /// makes Find Next the AcceptButton, so pressing Enter runs a Find Next.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            lblFind = new Label();
            cbxFind = new ComboBox();
            gbOptions = new GroupBox();
            cbMatchWholeWord = new CheckBox();
            cbMatchCase = new CheckBox();
            cbxReplace = new ComboBox();
            lblReplace = new Label();
            btnReplaceAll = new Button();
            btnReplace = new Button();
            pnFind = new Panel();
            pnReplace = new Panel();
            pnOptions = new Panel();
            btnFindNext = new Button();
            pnFindButton = new Panel();
            pnReplaceButtons = new Panel();
            gbOptions.SuspendLayout();
            pnFind.SuspendLayout();
            pnReplace.SuspendLayout();
            pnOptions.SuspendLayout();
            pnFindButton.SuspendLayout();
            pnReplaceButtons.SuspendLayout();
            SuspendLayout();
            btnOk.Location = new Point(8, 228);
            btnOk.Size = new Size(96, 23);
            btnOk.Visible = false;
            btnCancel.Location = new Point(112, 228);
            btnCancel.Size = new Size(96, 23);
            btnCancel.Visible = false;
            lblFind.AutoSize = true;
            lblFind.Location = new Point(8, 8);
            lblFind.Name = StringTable.Get(150602);
            lblFind.Size = new Size(58, 13);
            lblFind.TabIndex = 4;
            lblFind.Text = StringTable.Get(150620);
            cbxFind.FormattingEnabled = true;
            cbxFind.Location = new Point(8, 24);
            cbxFind.Name = StringTable.Get(150644);
            cbxFind.Size = new Size(200, 21);
            cbxFind.TabIndex = 2;
            cbxFind.TextChanged += cbxFind_TextChanged;
            gbOptions.Controls.Add(cbMatchWholeWord);
            gbOptions.Controls.Add(cbMatchCase);
            gbOptions.Location = new Point(8, 8);
            gbOptions.Name = StringTable.Get(116214);
            gbOptions.Size = new Size(200, 72);
            gbOptions.TabIndex = 3;
            gbOptions.TabStop = false;
            gbOptions.Text = StringTable.Get(150662);
            cbMatchWholeWord.AutoSize = true;
            cbMatchWholeWord.Location = new Point(12, 44);
            cbMatchWholeWord.Name = StringTable.Get(150690);
            cbMatchWholeWord.Size = new Size(113, 17);
            cbMatchWholeWord.TabIndex = 1;
            cbMatchWholeWord.Text = StringTable.Get(150726);
            cbMatchWholeWord.UseVisualStyleBackColor = true;
            cbMatchCase.AutoSize = true;
            cbMatchCase.Location = new Point(12, 20);
            cbMatchCase.Name = StringTable.Get(150762);
            cbMatchCase.Size = new Size(80, 17);
            cbMatchCase.TabIndex = 0;
            cbMatchCase.Text = StringTable.Get(150788);
            cbMatchCase.UseVisualStyleBackColor = true;
            cbxReplace.FormattingEnabled = true;
            cbxReplace.Location = new Point(8, 24);
            cbxReplace.Name = StringTable.Get(150812);
            cbxReplace.Size = new Size(200, 21);
            cbxReplace.TabIndex = 2;
            lblReplace.AutoSize = true;
            lblReplace.Location = new Point(8, 8);
            lblReplace.Name = StringTable.Get(150836);
            lblReplace.Size = new Size(72, 13);
            lblReplace.TabIndex = 4;
            lblReplace.Text = StringTable.Get(150860);
            btnReplaceAll.Location = new Point(112, 0);
            btnReplaceAll.Name = StringTable.Get(150890);
            btnReplaceAll.Size = new Size(96, 23);
            btnReplaceAll.TabIndex = 5;
            btnReplaceAll.Text = StringTable.Get(150920);
            btnReplaceAll.UseVisualStyleBackColor = true;
            btnReplaceAll.Click += btnReplaceAll_Click;
            btnReplace.Location = new Point(8, 0);
            btnReplace.Name = StringTable.Get(150946);
            btnReplace.Size = new Size(96, 23);
            btnReplace.TabIndex = 5;
            btnReplace.Text = StringTable.Get(51870);
            btnReplace.UseVisualStyleBackColor = true;
            btnReplace.Click += btnReplace_Click;
            pnFind.Controls.Add(lblFind);
            pnFind.Controls.Add(cbxFind);
            pnFind.Dock = DockStyle.Top;
            pnFind.Location = new Point(0, 0);
            pnFind.Name = StringTable.Get(150970);
            pnFind.Size = new Size(216, 48);
            pnFind.TabIndex = 6;
            pnReplace.Controls.Add(lblReplace);
            pnReplace.Controls.Add(cbxReplace);
            pnReplace.Dock = DockStyle.Top;
            pnReplace.Location = new Point(0, 48);
            pnReplace.Name = StringTable.Get(150986);
            pnReplace.Size = new Size(216, 48);
            pnReplace.TabIndex = 7;
            pnOptions.Controls.Add(gbOptions);
            pnOptions.Dock = DockStyle.Top;
            pnOptions.Location = new Point(0, 96);
            pnOptions.Name = StringTable.Get(151008);
            pnOptions.Size = new Size(216, 92);
            pnOptions.TabIndex = 8;
            btnFindNext.DialogResult = DialogResult.Cancel;
            btnFindNext.Location = new Point(112, 0);
            btnFindNext.Name = StringTable.Get(151030);
            btnFindNext.Size = new Size(96, 23);
            btnFindNext.TabIndex = 5;
            btnFindNext.Text = StringTable.Get(151056);
            btnFindNext.UseVisualStyleBackColor = true;
            btnFindNext.Click += btnFindNext_Click;
            pnFindButton.Controls.Add(btnFindNext);
            pnFindButton.Dock = DockStyle.Top;
            pnFindButton.Location = new Point(0, 188);
            pnFindButton.Name = StringTable.Get(151078);
            pnFindButton.Size = new Size(216, 28);
            pnFindButton.TabIndex = 9;
            pnReplaceButtons.Controls.Add(btnReplace);
            pnReplaceButtons.Controls.Add(btnReplaceAll);
            pnReplaceButtons.Dock = DockStyle.Top;
            pnReplaceButtons.Location = new Point(0, 216);
            pnReplaceButtons.Name = StringTable.Get(151106);
            pnReplaceButtons.Size = new Size(216, 28);
            pnReplaceButtons.TabIndex = 10;
            AcceptButton = btnFindNext;
            AutoScaleDimensions = new SizeF(96f, 96f);
            ClientSize = new Size(216, 244);
            Controls.Add(pnReplaceButtons);
            Controls.Add(pnFindButton);
            Controls.Add(pnOptions);
            Controls.Add(pnReplace);
            Controls.Add(pnFind);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            KeyPreview = true;
            Name = StringTable.Get(151140);
            StartPosition = FormStartPosition.Manual;
            Text = StringTable.Get(65600);
            TopMost = true;
            FormClosed += FindReplaceDialog_FormClosed;
            KeyDown += FindReplaceDialog_KeyDown;
            Controls.SetChildIndex(btnOk, 0);
            Controls.SetChildIndex(btnCancel, 0);
            Controls.SetChildIndex(pnFind, 0);
            Controls.SetChildIndex(pnReplace, 0);
            Controls.SetChildIndex(pnOptions, 0);
            Controls.SetChildIndex(pnFindButton, 0);
            Controls.SetChildIndex(pnReplaceButtons, 0);
            gbOptions.ResumeLayout(false);
            gbOptions.PerformLayout();
            pnFind.ResumeLayout(false);
            pnFind.PerformLayout();
            pnReplace.ResumeLayout(false);
            pnReplace.PerformLayout();
            pnOptions.ResumeLayout(false);
            pnFindButton.ResumeLayout(false);
            pnReplaceButtons.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
