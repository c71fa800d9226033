// Stand-in for the missing report designer's expression editor: a window with the expression's text;
// OK returns the text as edited, Cancel the text as it was.
using System.Drawing;
using System.Windows.Forms;
using FastReport.Forms;

namespace FastReport.Utils
{
    public static class Editors
    {
        public static string EditExpression(Report report, string expression)
        {
            using (BaseDialogForm form = new BaseDialogForm { Text = Res.Get("Forms,ExpressionEditor"), ClientSize = new Size(420, 220) })
            {
                TextBox text = new TextBox { Multiline = true, Text = expression, Location = new Point(8, 8), Size = new Size(404, 166), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };
                form.Controls.Add(text);
                form.Localize();
                return form.ShowDialog() == DialogResult.OK ? text.Text : expression;
            }
        }
    }
}
