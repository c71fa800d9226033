/*
 * Property-grid editor for parameter values that hands the editing to the host's
 * DesignerUI.Controller.
 */
using FastReport.Data;
using FastReport.Utils;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using System;
using FastReport.Design;
using FastReport.Designer;

namespace FastReport.TypeEditors
{
    public class ValueEditor : UITypeEditor
    {
        #region Public Methods

        /// <summary>
        /// When several objects are selected (Instance is object[]) the base edit style is used;
        /// otherwise a modal editor is offered.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // clicking on the dots on the right side will call EditValue()
            return context.Instance is object[]
                ? base.GetEditStyle(context)
                : UITypeEditorEditStyle.Modal;
        }

        /// <summary>
        /// Returns the value unchanged when no IWindowsFormsEditorService is available, no
        /// controller is set or the instance is not a single Parameter; otherwise the controller's
        /// result becomes the new value.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
        {
            if (!(provider?.GetService(typeof(IWindowsFormsEditorService)) is IWindowsFormsEditorService
                    windowsFormsEditorService) || DesignerUI.Controller == null)
                return Value;

            if (context.Instance is not Parameter parameter)
                return Value;
            else
                return DesignerUI.Controller.ModifyParameterValue(parameter, Value);
        }

        #endregion Public Methods
    }
}
