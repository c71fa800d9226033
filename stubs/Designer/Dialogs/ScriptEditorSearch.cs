// Stand-in for the missing report designer's code editor, as far as its find and replace dialog
// (TextSearchDialogs/FindReplaceDialog) uses it: the editor of the report's script tab searched
// for a text from its selection on, and its selection replaced.
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport.Editor;
using ReportDesigner.ScriptPages;

namespace FastReport.Editor
{
    [Flags]
    public enum SearchOptions { None = 0, MatchCase = 1, WholeWords = 2 }

    /// <summary>The code editor: a text box searched from its selection on.</summary>
    public class SyntaxEdit
    {
        private readonly TextBoxBase box;

        public SyntaxEdit(TextBoxBase box)
        {
            this.box = box;
            Selection = new EditSelection(box);
        }

        /// <summary>The next search starts at the top of the text.</summary>
        public bool FirstSearch { get; set; }

        public EditSelection Selection { get; }

        /// <summary>Selects the next match after the selection; false when there is none.</summary>
        public bool Find(string text, SearchOptions options)
        {
            int start = FirstSearch ? 0 : box.SelectionStart + box.SelectionLength;
            FirstSearch = false;
            string all = box.Text;
            StringComparison comparison = (options & SearchOptions.MatchCase) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            while (text != "" && start <= all.Length)
            {
                int index = all.IndexOf(text, start, comparison);
                if (index < 0)
                    return false;
                int end = index + text.Length;
                if ((options & SearchOptions.WholeWords) == 0 ||
                    ((index == 0 || !IsWordChar(all[index - 1])) && (end == all.Length || !IsWordChar(all[end]))))
                {
                    box.Select(index, text.Length);
                    return true;
                }
                start = index + 1;
            }
            return false;
        }

        private static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_';
    }

    /// <summary>The editor's selection.</summary>
    public class EditSelection
    {
        private readonly TextBoxBase box;

        public EditSelection(TextBoxBase box) { this.box = box; }

        public string SelectedText
        {
            get => box.SelectedText;
            set => box.SelectedText = value;
        }
    }
}

namespace CodeEditing
{
    /// <summary>Hosts the code editor of a report's script tab.</summary>
    internal class EditorHost
    {
        private static readonly ConditionalWeakTable<DialogPageDesigner, EditorHost> hosts = new ConditionalWeakTable<DialogPageDesigner, EditorHost>();

        private EditorHost(DialogPageDesigner page) { Edit = new SyntaxEdit(page.Edit); }

        public SyntaxEdit Edit { get; }

        internal static EditorHost Of(DialogPageDesigner page) => hosts.GetValue(page, p => new EditorHost(p));
    }

    internal static class ReportTabEditor
    {
        /// <summary>The code editor of the report tab's script.</summary>
        public static object GetEditor(this ReportPagesDesigner tab) => EditorHost.Of(tab.Editor);
    }
}
