// The designer's number editor that the value popup (PopupEditing/ValuePopup) shows, missing from
// the project's files and written from that caller: a whole-number box that reports each change.
using System;
using System.Windows.Forms;

namespace az
{
    internal class NumericEditor : UserControl
    {
        private readonly NumericUpDown numeric = new NumericUpDown { Dock = DockStyle.Fill, Minimum = int.MinValue, Maximum = int.MaxValue };
        private EventHandler valueChanged;

        public NumericEditor()
        {
            Controls.Add(numeric);
            Size = new System.Drawing.Size(100, numeric.PreferredHeight);
            numeric.ValueChanged += (s, e) => valueChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Raised when the value changes.</summary>
        public event EventHandler ValueChanged
        {
            add => valueChanged += value;
            remove => valueChanged -= value;
        }

        /// <summary>Whether the box draws its border.</summary>
        public void SetBorder(bool border) => numeric.BorderStyle = border ? BorderStyle.Fixed3D : BorderStyle.None;

        /// <summary>The value: what was typed, once it reads as a whole number.</summary>
        public int GetValue()
        {
            if (int.TryParse(numeric.Text, out int typed))
                numeric.Value = typed;
            return (int)numeric.Value;
        }

        /// <summary>Sets the value.</summary>
        public void SetValue(int value) => numeric.Value = value;
    }
}
