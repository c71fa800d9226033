// Stand-in for the missing report designer's controls: a text box with a small button at its right
// end (for example to pick a file); the button raises ButtonClick.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Controls
{
    [System.ComponentModel.ToolboxItem(false)]
    public class TextBoxButton : UserControl
    {
        private readonly TextBox textBox = new TextBox { Dock = DockStyle.Fill };
        private readonly Button button = new Button { Dock = DockStyle.Right, Width = 22, Text = "...", FlatStyle = FlatStyle.System };

        public event EventHandler ButtonClick;

        public TextBoxButton()
        {
            Controls.Add(textBox);
            Controls.Add(button);
            Height = textBox.PreferredHeight;
            button.Click += (s, e) => ButtonClick?.Invoke(this, e);
            textBox.TextChanged += (s, e) => OnTextChanged(e);
        }

        /// <summary>The picture on the button; without one, the button shows "...".</summary>
        public Image Image
        {
            get => button.Image;
            set
            {
                button.Image = value;
                button.Text = value == null ? "..." : "";
            }
        }

        public override string Text
        {
            get => textBox.Text;
            set => textBox.Text = value;
        }

        /// <summary>The text box part.</summary>
        public TextBox TextBox => textBox;
    }
}
