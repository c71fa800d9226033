// Stand-in for the missing report designer's expression editor: the text editor window with the
// expression's text; OK returns the text as edited, Cancel the text as it was.
using System.Windows.Forms;
using FastReport.Forms;

namespace FastReport.Utils
{
    public static class Editors
    {
        public static string EditExpression(Report report, string expression)
        {
            using (TextEditorForm form = new TextEditorForm(report) { ExpressionText = expression })
                return form.ShowDialog() == DialogResult.OK ? form.ExpressionText : expression;
        }
    }
}
