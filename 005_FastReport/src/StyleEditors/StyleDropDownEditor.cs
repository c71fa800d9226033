/*
 * Lets a property grid pick a report style name from a drop-down list of the report's styles,
 * returning the chosen name, or the incoming value when there is no context or instance.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using FastReport;

namespace StyleEditors
{
    class StyleDropDownEditor : UITypeEditor
    {
        /// <summary>
        /// Set in EditValue and read by the selection handler, which uses it to close the
        /// drop-down.
        /// </summary>
        IWindowsFormsEditorService editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (context != null && context.Instance != null)
            {
                // With several objects selected the instance is an array, and the first element's
                // report supplies the styles.
                Base b = context.Instance is Base ? context.Instance as Base : (context.Instance as object[])[0] as Base;
                editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

                App.Designer.StyleList.StyleListBox listBox = new App.Designer.StyleList.StyleListBox();
                listBox.BorderStyle = BorderStyle.None;
                listBox.SetStyleRegistry(b.Report.Styles);
                listBox.SetSelectedName((String)value);
                listBox.SelectionChanged += StyleListBox_StyleSelected;
                // Shows at most eight rows: 3 styles give 3 × ItemHeight, 12 give 8 × ItemHeight.
                listBox.Height = (listBox.Items.Count < 8 ? listBox.Items.Count : 8) * listBox.ItemHeight;

                // Waits here until the drop-down closes, so the name read next is the final
                // selection.
                editorService.DropDownControl(listBox);

                return listBox.GetSelectedName();
            }
            else
                return value;
        }

        /// <summary>
        /// Any selection change closes the drop-down, which ends the wait in EditValue.
        /// </summary>
        void StyleListBox_StyleSelected(object sender, EventArgs e)
        {
            editorService.CloseDropDown();
        }
    }
}
