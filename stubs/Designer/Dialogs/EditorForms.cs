// Stand-in for the missing report designer: its expression (text) editor and its border editor.
// The text editor shows the expression in a text box; the border editor shows a copy of the border
// in a property grid. OK keeps the edited value, Cancel the value as it was.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using FastReport.Design;
using FastReport.Utils;

namespace FastReport.Forms
{
    internal class TextEditorForm : BaseDialogForm
    {
        private readonly TextBox text = new TextBox { Multiline = true, ScrollBars = ScrollBars.Both, Location = new Point(8, 8), Size = new Size(404, 166), Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom };

        public TextEditorForm(Report report)
        {
            Text = Res.Get("Forms,ExpressionEditor");
            ClientSize = new Size(420, 220);
            Controls.Add(text);
            Localize();
        }

        public string ExpressionText
        {
            get => text.Text;
            set => text.Text = value;
        }
    }

    internal class BorderEditorForm : ObjectEditorForm
    {
        public BorderEditorForm() : base(Res.Get("Forms,BorderEditor"), new Border()) { }

        /// <summary>The border as edited: a copy, so that Cancel leaves the border given unchanged.</summary>
        public Border Border
        {
            get => ((Border)Value).Clone();
            set
            {
                Border b = (Border)Value;
                b.Lines = value.Lines;
                b.Color = value.Color;
                b.Width = value.Width;
                b.Style = value.Style;
                Controls.OfType<PropertyGrid>().First().Refresh();
            }
        }
    }
}
