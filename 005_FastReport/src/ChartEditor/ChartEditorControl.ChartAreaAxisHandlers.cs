/*
 * These are the event handlers of the chart editor. Each one copies a value from one of the
 * editor's input controls into the chart being edited, covering data binding and auto-series
 * settings, loading and saving the whole chart, the chart background and border, the selected
 * chart area and its 3D style, the selected axis with its labels and title, and the axis's custom
 * labels. Most handlers return at once while isUpdating is set. Otherwise they assign one property
 * and call RaiseChanged. Loading a chart from a file or a template goes through a temporary
 * deserialized chart, which is copied into GetChart(); then the inputs are refilled from the
 * result. Axis and custom-label handlers write to whatever Axis and CustomLabel refer to when the
 * event fires.
 */
#region using

using FastReport.Utils;
using System;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.IO;
using FastReport.Data;
using System.Runtime.CompilerServices;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;

#endregion using

namespace ChartEditor
{
    internal partial class ChartEditorControl : UserControl
    {
        /// <summary>
        /// Builds the control. InitializeComponent must run first because LocalizeControls sets
        /// text on controls that it creates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ChartEditorControl()
        {
            InitializeComponent();
            LocalizeControls();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnDataSourceSelected(object sender, EventArgs e)
        {
            // Refreshing the inputs from code fires this same selection event. The guard keeps
            // such refreshes from rebinding the chart and raising a change.
            if (isUpdating)
                return;

            // The combo item text serves as the data source name looked up in Report. The chart
            // and both auto-series pickers then get the same source object, so all three refer to
            // one data source.
            DataSourceBase source = Report.GetDataSource((string)dataSourceComboBox.Items[dataSourceComboBox.SelectedIndex]);
            Chart.DataSource = source;
            autoSeriesColumnBox.DataSource = source;
            autoSeriesColorBox.DataSource = source;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EditFilterExpression(object sender, EventArgs e)
        {
            // Only the text box changes here. The expression returned by the editor reaches
            // Chart.Filter only through ApplyFilter.
            filterBox.Text = Editors.EditExpression(Report, filterBox.Text);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyFilter(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Chart.Filter = filterBox.Text;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAutoSeriesColumn(object sender, EventArgs e)
        {
            // This handler has no isUpdating guard, so it also writes to the chart when the box
            // text is changed from code.
            Chart.AutoSeriesColumn = autoSeriesColumnBox.Text;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAutoSeriesColor(object sender, EventArgs e)
        {
            Chart.AutoSeriesColor = autoSeriesColorBox.Text;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAutoSeriesSortOrder(object sender, EventArgs e)
        {
            // The combo's SelectedIndex is cast straight to FastReport.SortOrder. The item order
            // in the combo therefore has to match the enum's value order.
            Chart.AutoSeriesSortOrder = (FastReport.SortOrder)autoSeriesSortOrderBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAlignXValues(object sender, EventArgs e)
        {
            Chart.AlignXValues = alignXValuesCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadChartFromStream(System.IO.Stream stream)
        {
            // The stream is deserialized into a throwaway Chart, not into the live one. The
            // editor's chart only changes through CopyChart, and the using block disposes the
            // temporary chart after the copy.
            using (Chart TempChart = new Chart())
            {
                // Content is set to All so that the load reads everything the serializer can hold.
                // This matches what SaveChartFile writes.
                TempChart.Serializer.Content = SerializationContents.All;
                TempChart.Serializer.Load(stream);
                // CopyChart takes the destination first and the source second, so the editor's
                // chart receives the loaded settings.
                ChartCopyHelper.CopyChart
                    (GetChart(), TempChart);
            }
            // The chart has changed under the editor, so all chart inputs are refilled from it
            // before listeners are told about the change.
            LoadChartProperties();
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadSelectedTemplate(object sender, EventArgs e)
        {
            // List entry 0 is never treated as a template and loads nothing.
            if (isUpdating || seriesListBox.SelectedIndex == 0)
                return;
            // The untranslated item text becomes part of the embedded resource name. For example,
            // an item "Blue" opens "chartstyles.chartstyleBlue.xml". The using block then closes
            // the resource stream after the chart is loaded.
            string style = (string)seriesListBox.SelectedItem;
            using (Stream stream = ResourceLoader.GetStream("chartstyles.chartstyle" + style + ".xml"))
            {
                LoadChartFromStream(stream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void DrawTemplateItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            // Items keep their untranslated key text because LoadSelectedTemplate builds resource
            // names from it. Only the drawn text is looked up under ChartEditor,PresetStyles.
            string text = seriesListBox.Items[e.Index].ToString();
            text = Res.Get($"ChartEditor,PresetStyles,{text}");
            // The text is drawn at the item's top-left corner in the colours supplied by the
            // event, so selected items still get the selection colouring from DrawBackground.
            TextRenderer.DrawText(e.Graphics, text, e.Font, e.Bounds.Location, e.ForeColor);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OpenChartFile(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                // The file-type filter string comes from the localized resources and is shared
                // with SaveChartFile.
                dialog.Filter = Res.Get("ChartEditor,Misc,Charts");
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The file is opened read-only and stays open only while LoadChartFromStream
                    // runs.
                    using (FileStream stream = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read))
                    {
                        LoadChartFromStream(stream);
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SaveChartFile(object sender, EventArgs e)
        {
            using (SaveFileDialog dialog = new SaveFileDialog())
            {
                dialog.Filter = Res.Get("ChartEditor,Misc,Charts");
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    // The same content setting as the loader is used, so a saved file can be read
                    // back in full by OpenChartFile.
                    GetChart().Serializer.Content = SerializationContents.All;
                    GetChart().Serializer.Save(dialog.FileName);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBackColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().BackColor = backColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBackSecondaryColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().BackSecondaryColor = backSecondaryColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBackGradientStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The selected index is cast directly to GradientStyle, so the combo must list the
            // styles in enum order. The same holds for every other combo-to-enum cast in this
            // file.
            GetChart().BackGradientStyle = (GradientStyle)backGradientStyleBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBackHatchStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().BackHatchStyle = (ChartHatchStyle)backHatchStyleBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBorderSkinStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().BorderSkin.SkinStyle = (BorderSkinStyle)borderSkinStyleBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBorderlineColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().BorderlineColor = borderlineColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBorderlineDashStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().BorderlineDashStyle = (ChartDashStyle)borderlineDashStyleBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartBorderlineWidth(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The numeric input holds a decimal, and the cast to int drops any fraction. For
            // example, 2.9 becomes 2.
            GetChart().BorderlineWidth = (int)borderWidthUpDown.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartPalette(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetChart().Palette = (ChartColorPalette)paletteBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetChartArea(object sender, EventArgs e)
        {
            if (isUpdating)
                return;
            // Picking another area writes nothing to the chart. It only refills the area inputs
            // from the new selection, which is why RaiseChanged is not called.
            LoadAreaProperties();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBackColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // Area handlers write to the area currently chosen in the editor, so changing the area
            // selection retargets all of them.
            GetSelectedChartArea().BackColor = areaBackColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBackSecondaryColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().BackSecondaryColor = areaBackSecondaryColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBackGradientStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().BackGradientStyle = (GradientStyle)areaBackGradientBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBackHatchStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().BackHatchStyle = (ChartHatchStyle)areaBackHatchBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBorderColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().BorderColor = areaBorderColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBorderDashStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().BorderDashStyle = (ChartDashStyle)areaBorderDashBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaBorderWidth(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().BorderWidth = (int)areaBorderWidthInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaShadowColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().ShadowColor = areaShadowColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetChartAreaShadowOffset(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().ShadowOffset = (int)areaShadowOffsetInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DEnabled(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // Turning 3D on or off here leaves the stored inclination, rotation and other 3D
            // values as they are.
            GetSelectedChartArea().Area3DStyle.Enable3D = area3DEnableCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DInclination(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The track bar and the numeric input mirror each other, and setting one fires its
            // change event into this same handler. With the flag set, that nested call stops at
            // the guard instead of recursing.
            isUpdating = true;

            // The control that did not fire the event is synced to the one that did. For example,
            // dragging the track to 30 sets the input to 30, and the nested event returns early.
            if (sender == area3DInclinationTrack)
                area3DInclinationInput.Value = (decimal)area3DInclinationTrack.Value;
            else
                area3DInclinationTrack.Value = (int)area3DInclinationInput.Value;

            // The track value is written after syncing, so the chart receives the same number
            // whichever control was used. A typed 12.7 is truncated to 12 by the int cast.
            GetSelectedChartArea().Area3DStyle.Inclination = area3DInclinationTrack.Value;

            // The flag is cleared before RaiseChanged so that later user edits are handled again.
            isUpdating = false;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DRotation(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // This uses the same guarded two-way sync as inclination, here between the rotation
            // track bar and its numeric input.
            isUpdating = true;

            if (sender == area3DRotationTrack)
                area3DRotationInput.Value = (decimal)area3DRotationTrack.Value;
            else
                area3DRotationTrack.Value = (int)area3DRotationInput.Value;

            GetSelectedChartArea().Area3DStyle.Rotation = area3DRotationTrack.Value;

            isUpdating = false;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DPerspective(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // This uses the same guarded sync again for perspective, and the chart takes the track
            // bar's value.
            isUpdating = true;

            if (sender == area3DPerspectiveTrack)
                area3DPerspectiveInput.Value = (decimal)area3DPerspectiveTrack.Value;
            else
                area3DPerspectiveTrack.Value = (int)area3DPerspectiveInput.Value;

            GetSelectedChartArea().Area3DStyle.Perspective = area3DPerspectiveTrack.Value;

            isUpdating = false;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DWallWidth(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().Area3DStyle.WallWidth = (int)area3DWallWidthInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DPointDepth(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().Area3DStyle.PointDepth = (int)area3DPointDepthInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DLightStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().Area3DStyle.LightStyle = (LightStyle)area3DLightStyleBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetArea3DIsClustered(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            GetSelectedChartArea().Area3DStyle.IsClustered = area3DClusteredCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnAxisSelected(object sender, EventArgs e)
        {
            if (isUpdating)
                return;
            // Selecting an axis changes nothing in the chart. All axis inputs are refilled for the
            // newly selected axis.
            LoadAxisProperties();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetAxis(object sender, EventArgs e)
        {
            // Using the destination-first order of CopyChart, this copies the selected area's
            // AxisX settings onto the axis being edited. The inputs are then refilled.
            ChartCopyHelper.CopyAxis(Axis,
                GetSelectedChartArea().AxisX);
            LoadAxisProperties();
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void CopyPrimaryAxis(object sender, EventArgs e)
        {
            // When the axis combo is at index 2 the source is the area's AxisX, and at any other
            // index it is AxisY. The chosen axis is then copied onto the current Axis.
            Axis axis = axisComboBox.SelectedIndex == 2 ? GetSelectedChartArea().AxisX : GetSelectedChartArea().AxisY;
            ChartCopyHelper.CopyAxis(Axis, axis);
            LoadAxisProperties();
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisEnabled(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // A checked box maps to Auto rather than True, which leaves visibility to the chart
            // control. An unchecked box forces the axis off.
            Axis.Enabled = axisEnabledCheck.Checked ? AxisEnabled.Auto : AxisEnabled.False;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisMarginVisible(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.IsMarginVisible = axisMarginCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLogarithmic(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.IsLogarithmic = axisLogarithmicCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisReversed(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.IsReversed = axisReversedCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisInterval(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The decimal input value becomes a double interval for the current axis.
            Axis.Interval = (double)axisIntervalInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisIntervalType(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The selected index is cast directly to DateTimeIntervalType.
            Axis.IntervalType = (DateTimeIntervalType)axisIntervalTypeBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisInterlaced(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.IsInterlaced = axisInterlacedCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLineColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LineColor = axisLineColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLineDashStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LineDashStyle = (ChartDashStyle)axisLineDashBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLineWidth(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LineWidth = (int)axisLineWidthInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisInterlacedColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.InterlacedColor = axisInterlacedColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLabelStyleEnabled(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LabelStyle.Enabled = axisLabelEnabledCheck.Checked;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLabelFormat(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LabelStyle.Format = axisLabelFormatBox.Text;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChooseAxisLabelFont(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog())
            {
                // The dialog opens with the axis's current label font. Cancelling leaves the axis,
                // the text box and the change state untouched.
                dialog.Font = Axis.LabelStyle.Font;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Axis.LabelStyle.Font = dialog.Font;
                    // The text box shows the font in Converter's string form. It is updated only
                    // after the font has been applied to the axis.
                    axisLabelFontBox.Text = Converter.ToString(dialog.Font);
                    RaiseChanged();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLabelForeColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LabelStyle.ForeColor = axisLabelForeColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisLabelAngle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.LabelStyle.Angle = (int)axisLabelAngleInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisTitle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.Title = axisTitleBox.Text;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ChooseAxisTitleFont(object sender, EventArgs e)
        {
            using (FontDialog dialog = new FontDialog())
            {
                // This follows the same pattern as the label font, applied to the axis title font.
                dialog.Font = Axis.TitleFont;
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    Axis.TitleFont = dialog.Font;
                    axisTitleFontBox.Text = Converter.ToString(dialog.Font);
                    RaiseChanged();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetAxisTitleForeColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            Axis.TitleForeColor = axisTitleForeColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyCustomLabels(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // Despite the handler's name, this writes nothing to the chart. It refills the
            // custom-label inputs from the currently selected label.
            LoadCustomLabelProperties();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddCustomLabel(object sender, EventArgs e)
        {
            // A blank label is appended to the axis and a localized placeholder entry is appended
            // to the list. This keeps list positions and CustomLabels positions in step, which
            // RemoveCustomLabel relies on.
            CustomLabel label = new CustomLabel();
            Axis.CustomLabels.Add(label);
            customLabelList.Items.Add(Res.Get("ChartEditor,Labels,Custom"));
            // Selecting the new last entry makes it the label that the list selection points at.
            customLabelList.SelectedIndex = customLabelList.Items.Count - 1;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveCustomLabel(object sender, EventArgs e)
        {
            // The same index is removed from the list and from the axis collection, so both stay
            // aligned.
            int index = customLabelList.SelectedIndex;
            customLabelList.Items.RemoveAt(index);
            Axis.CustomLabels.RemoveAt(index);
            // The selection moves to the item that took the removed one's place, or back one when
            // the last item was removed. For example, with three labels, removing index 2 leaves
            // index 1 selected.
            if (index >= customLabelList.Items.Count)
                index--;
            // Removing the only label gives index -1, and then nothing is selected.
            if (index >= 0)
                customLabelList.SelectedIndex = index;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelText(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // Custom-label handlers write to the label that CustomLabel refers to when the event
            // fires.
            CustomLabel.Text = customLabelTextBox.Text;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelFromPosition(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // FromPosition and ToPosition are set independently from their decimal inputs. Nothing
            // here checks that From is less than To.
            CustomLabel.FromPosition = (double)customLabelFromInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelToPosition(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            CustomLabel.ToPosition = (double)customLabelToInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelRowIndex(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The row input is truncated to an int and stored as the label's row index.
            CustomLabel.RowIndex = (int)customLabelRowInput.Value;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelForeColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            CustomLabel.ForeColor = customLabelForeColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelMarkColor(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            CustomLabel.MarkColor = customLabelMarkColorBox.Color;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SetCustomLabelMarkStyle(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // The selected index is cast directly to LabelMarkStyle, so the combo order must match
            // the enum.
            CustomLabel.LabelMark = (LabelMarkStyle)customLabelMarkBox.SelectedIndex;
            RaiseChanged();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ResetCustomLabels(object sender, EventArgs e)
        {
            if (isUpdating)
                return;

            // This writes nothing to the chart. It only refills the grid-related inputs through
            // LoadGridProperties.
            LoadGridProperties();
        }
    }
}
