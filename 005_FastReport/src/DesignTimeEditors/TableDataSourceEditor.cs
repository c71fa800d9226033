/*
 * Shows a modal dialog for editing a table data source from the property grid, opening it on its
 * third panel. When the user confirms, it marks the owning report's designer as modified. The
 * property value passed in is returned unchanged.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using FastReport.Data;
using System.ComponentModel;
using System.Drawing.Design;

namespace DesignTimeEditors
{
	internal class TableDataSourceEditor : UITypeEditor
	{
		private IWindowsFormsEditorService editorService;
		
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            // The object being edited comes from the context instance, not from value; any other
            // instance type skips the dialog entirely.
            TableDataSource dataSource = context.Instance as TableDataSource;
            if (dataSource != null)
            {
                using (TableDataSourceForm form = new TableDataSourceForm(dataSource) { VisiblePanelIndex = 2 })
                {
                    // Only OK flags the designer as changed, so a cancelled dialog leaves the
                    // modified state as it was.
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        dataSource.Report.Designer.SetModified(null, TextDecoder.il("QwBoAGEAbgBnAGUA"));
                    }
                }
            }
			return value;
		}
	}
}
