/*
 * Hosts a borderless NumericEditor in a popup window sized to it. Edits are re-raised as the
 * popup's own ValueChanged event, and GetValue and SetValue pass straight through to the editor.
 */
namespace PopupEditing
{
    using az;
    using FastReport.Controls;
    using System;

    internal class ValuePopup : PopupWindow
    {
        private NumericEditor editor;
        private EventHandler valueChanged;

        static ValuePopup()
        {
        }

        public ValuePopup(System.Windows.Forms.Form ownerForm) :
                base(ownerForm)
        {
            editor = new NumericEditor();
            editor.SetBorder(false);
            // Subscribers hear of editor changes only through OnEditorValueChanged, which puts the
            // popup in as sender and passes empty event arguments.
            editor.ValueChanged += new EventHandler(OnEditorValueChanged);
            Controls.Add(editor);
            Font = ownerForm.Font;
            // The popup takes the editor's size only once, here, so a later change in editor size
            // does not resize it.
            ClientSize = editor.Size;
        }

        public event EventHandler ValueChanged
        {
            add
            {
                valueChanged += value;
            }
            remove
            {
                valueChanged = (EventHandler) Delegate.Remove(valueChanged, value);
            }
        }

        public int GetValue()
        {
            return editor.GetValue();
        }

        public void SetValue(int a)
        {
            editor.SetValue(a);
        }

        private void OnEditorValueChanged(object a, EventArgs b)
        {
            if (valueChanged != null)
            {
                valueChanged(this, EventArgs.Empty);
            }
        }
    }
}
