/*
 * Abstract contract that a designer host implements so that type editors can open its dialogs and
 * controls; the instance is published through DesignerUI.Controller. The Modify methods take the
 * value being edited and return a value of the same type, marked nullable.
 */
using FastReport;
using FastReport.Barcode;
using FastReport.Format;
using FastReport.Data;
using System.Windows.Forms;

namespace FastReport.Designer
{
    public abstract class UIControllerBase
    {
        #region Public Methods

        public abstract BarcodeBase? ModifyBarcode(BarcodeBase? barcode);

        public abstract FormatBase? ModifyTextFormat(FormatBase? formatBase);

        public abstract Hyperlink? ModifyHyperlink(Hyperlink? hyperlink);

        public abstract BandColumns? ModifyBandColumns(BandColumns? band_column);

        public abstract TextOutline? ModifyTextOutline(TextOutline? text_outline);

        public abstract ListBox GetTypeListBox();

        public abstract string? GetFormulaEditor(string? formula);

        /// <summary>
        /// A pair of conversions between a measurement value and pixels, one in each direction.
        /// </summary>
        public abstract float GetPixelFromMeasurement(float value);

        public abstract float GetMeasurementFromPixels(float pixels);

        public abstract IDataSourceColumn? GetDataSourceTreeView(bool show_null, bool show_total, bool show_parameter, bool show_variable, bool show_relation);

        public abstract void GoToEvent(string event_name);

        public abstract void AddEvent(System.Type event_type, string event_name);

        public abstract FillBase? ModifyFill(FillBase? fill_base);

        public abstract Border? ModifyBorder(Border? border_value);

        public abstract ConditionCollection? ModifyHightlightCondition(ConditionCollection? value);

        public abstract void SaveToUndoList(string action);

        public abstract ListBox GetStyleListBox(string style);

        public abstract ListBox GetComponentRefListBox(ReportComponentBase component, Base value);

        public abstract EditorUserControl? GetLineStyleControl(LineStyle style);

        /// <summary>
        /// The implementation supplies the control to show through GetControl; ValueSelected and
        /// GetSelectedValue let the caller learn that a value was picked and read it.
        /// </summary>
        public interface EditorUserControl
        {
            object? GetSelectedValue();

            event System.EventHandler? ValueSelected;

            Control GetControl();
        }

        /// <summary>
        /// ValueEditor.EditValue calls this with the Parameter being edited and its current value,
        /// and the result becomes the new value.
        /// </summary>
        public abstract object? ModifyParameterValue(Parameter parameter, object? value);

        #endregion Public Methods
    }
}
