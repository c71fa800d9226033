/*
 * Copies the settings of a report chart and its charting objects into the editor's controls. It
 * covers general data binding, chart appearance, legend, title, the selected chart area and its
 * axes, and for each axis its grid, tick mark, strip line and custom label. Each loader raises
 * isUpdating while it writes to controls and lowers it when done. Loading an area refills the axis
 * list, and loading an axis calls the grid, tick mark, strip line and custom label loaders in
 * turn. Enum properties are shown by casting them to combo box indexes, and sections whose source
 * object is null are disabled rather than filled.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using System.Windows.Forms.DataVisualization.Charting;
using FastReport.TypeEditors;
using FastReport.AltGui;
using FastReport.Controls;

namespace ChartEditor
{
    internal partial class ChartEditorControl : UserControl
    {
        /// <summary>
        /// Fills the General, Appearance, Legend and Title pages from Chart, Report and the object
        /// returned by GetChart(). The Legend and Title pages are enabled only when those objects
        /// exist.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadChartProperties()
        {
            // isUpdating stays true until the last line, covering every control assignment below,
            // including those made inside UpdateLegendPositionButtons and
            // UpdateTitlePositionButtons.
            isUpdating = true;

            // General
            dataSourceComboBox.Items.Clear();
            // Index 0 always holds a fixed localized entry and is selected first, so it stays
            // selected when the chart's data source is not among the sources listed below.
            dataSourceComboBox.Items.Add(Res.Get(StringTable.StringLookup.UxwQhqoNJ0S(29438)));
            dataSourceComboBox.SelectedIndex = 0;
            foreach (Base c in Report.Dictionary.AllObjects)
            {
                FastReport.Data.DataSourceBase DataSource = c as FastReport.Data.DataSourceBase;
                // Only enabled data sources are offered, by alias; a disabled source bound to the
                // chart is not listed, and index 0 stays selected.
                if (DataSource != null && DataSource.Enabled)
                {
                    dataSourceComboBox.Items.Add(DataSource.Alias);
                    // The match is by reference, and the new item's index is Count - 1 because it
                    // was just appended; a chart bound to the third enabled source ends with index
                    // 3 selected.
                    if (Chart.DataSource == DataSource)
                        dataSourceComboBox.SelectedIndex = dataSourceComboBox.Items.Count - 1;
                }
            }
            filterBox.Text = Chart.Filter;
            autoSeriesColumnBox.Report = Report;
            autoSeriesColumnBox.Text = Chart.AutoSeriesColumn;
            autoSeriesColorBox.Report = Report;
            autoSeriesColorBox.Text = Chart.AutoSeriesColor;

            // Works only if the combo lists its entries in the enum's declared order; the same
            // holds for every (int) cast to SelectedIndex in this file.
            autoSeriesSortOrderBox.SelectedIndex = (int)Chart.AutoSeriesSortOrder;
            alignXValuesCheck.Checked = Chart.AlignXValues;
            autoSeriesForceCheck.Checked = Chart.AutoSeriesForce;

            // Appearance
            backColorBox.Color = GetChart().BackColor;
            backSecondaryColorBox.Color = GetChart().BackSecondaryColor;
            backGradientStyleBox.SelectedIndex = (int)GetChart().BackGradientStyle;
            backHatchStyleBox.SelectedIndex = (int)GetChart().BackHatchStyle;
            borderSkinStyleBox.SelectedIndex = (int)GetChart().BorderSkin.SkinStyle;
            borderlineColorBox.Color = GetChart().BorderlineColor;
            borderlineDashStyleBox.SelectedIndex = (int)GetChart().BorderlineDashStyle;
            // NumericUpDown.Value throws ArgumentOutOfRangeException for a value outside the
            // control's Minimum and Maximum; this applies to every numeric input filled here.
            borderWidthUpDown.Value = (decimal)GetChart().BorderlineWidth;
            paletteBox.SelectedIndex = (int)GetChart().Palette;

            // Legend
            if (Legend == null)
                legendPage.Enabled = false;
            else
            {
                legendPage.Enabled = true;
                legendEnabledCheck.Checked = Legend.Enabled;
                legendStyleBox.SelectedIndex = (int)Legend.LegendStyle;
                // Runs while isUpdating is still set and only recolors the position buttons.
                UpdateLegendPositionButtons();
                // Checked only when the legend is docked inside a chart area whose name equals a
                // fixed name read from the string table; docking inside any other area shows
                // unchecked.
                legendDockedCheck.Checked = Legend.IsDockedInsideChartArea && Legend.DockedToChartArea == StringTable.StringLookup.UxwQhqoNJ0S(67252);
                legendBackColorBox.Color = Legend.BackColor;
                legendBackSecondaryColorBox.Color = Legend.BackSecondaryColor;
                legendBackGradientBox.SelectedIndex = (int)Legend.BackGradientStyle;
                legendBackHatchBox.SelectedIndex = (int)Legend.BackHatchStyle;
                legendBorderColorBox.Color = Legend.BorderColor;
                legendBorderDashBox.SelectedIndex = (int)Legend.BorderDashStyle;
                // The legend's border width goes into formatHeightUpDown and its shadow offset
                // into formatWidthUpDown.
                formatHeightUpDown.Value = (decimal)Legend.BorderWidth;
                legendShadowColorBox.Color = Legend.ShadowColor;
                formatWidthUpDown.Value = (decimal)Legend.ShadowOffset;
                // Fonts are shown as text through Converter.ToString.
                formatTextBox.Text = Converter.ToString(Legend.Font);
                legendForeColorBox.Color = Legend.ForeColor;
            }

            // Title
            if (Title == null)
                titlePage.Enabled = false;
            else
            {
                titlePage.Enabled = true;
                titleVisibleCheck.Checked = Title.Visible;
                titleTextBox.Text = Title.Text;
                noteMarginComboBox.SelectedIndex = (int)Title.TextOrientation;
                titleTextStyleBox.SelectedIndex = (int)Title.TextStyle;
                UpdateTitlePositionButtons();
                // Same test as for the legend: docking counts only when the area name matches the
                // looked-up name.
                titleDockedCheck.Checked = Title.IsDockedInsideChartArea && Title.DockedToChartArea == StringTable.StringLookup.UxwQhqoNJ0S(67252);
                titleBackColorBox.Color = Title.BackColor;
                titleBackSecondaryColorBox.Color = Title.BackSecondaryColor;
                titleBackGradientBox.SelectedIndex = (int)Title.BackGradientStyle;
                titleBackHatchBox.SelectedIndex = (int)Title.BackHatchStyle;
                titleBorderColorBox.Color = Title.BorderColor;
                titleBorderDashBox.SelectedIndex = (int)Title.BorderDashStyle;
                // As on the legend page, border width and shadow offset land in the note-named
                // up-down controls, and TextOrientation above goes to noteMarginComboBox.
                noteHeightUpDown.Value = (decimal)Title.BorderWidth;
                titleShadowColorBox.Color = Title.ShadowColor;
                noteWidthUpDown.Value = (decimal)Title.ShadowOffset;
                noteTextBox.Text = Converter.ToString(Title.Font);
                titleForeColorBox.Color = Title.ForeColor;
            }

            isUpdating = false;
        }

        /// <summary>
        /// Highlights in orange the one legend position button whose Tag equals the index computed
        /// from docking and alignment, and resets the other eleven to the system button face color.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateLegendPositionButtons()
        {
            // Twelve buttons cover four docking sides by three alignments; array order does not
            // matter, because each button is matched by its Tag.
            Button[] buttons = {
                legendPositionButton1, legendPositionButton2, legendPositionButton3,
                alignRightButton, alignLeftButton, italicButton,
                legendPositionButton7, fontButton, colorButton,
                alignCenterButton, legendPositionButton11, boldButton };
            // With the charting library's Docking values (Top 0, Right 1, Bottom 2, Left 3) and
            // StringAlignment values (Near 0, Center 1, Far 2), Bottom with Far gives 2 * 3 + 2 =
            // 8.
            int index = (int)Legend.Docking * 3 + (int)Legend.Alignment;
            foreach (Button b in buttons)
            {
                // Each Tag must be set and parse as an integer, or int.Parse throws; if no Tag
                // equals the index, no button is highlighted.
                b.BackColor = (int.Parse(b.Tag.ToString()) == index) ? Color.Orange :
                    SystemColors.ButtonFace;
            }
        }

        /// <summary>
        /// Same highlighting as for the legend, but the title's ContentAlignment is first reduced
        /// to a horizontal column of 0, 1 or 2.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UpdateTitlePositionButtons()
        {
            Button[] buttons = {
                detailCloseButton, detailResetButton, detailSelectButton,
                titlePositionButton4, detailDownButton, detailRemoveButton,
                detailApplyButton, detailClearButton, detailPasteButton,
                detailEditButton, detailUpButton, detailAddButton };
            // A ContentAlignment value not listed below leaves the column at 0.
            int align = 0;
            switch (Title.Alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.BottomLeft:
                    align = 0;
                    break;

                case ContentAlignment.TopCenter:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.BottomCenter:
                    align = 1;
                    break;

                case ContentAlignment.TopRight:
                case ContentAlignment.MiddleRight:
                case ContentAlignment.BottomRight:
                    align = 2;
                    break;
            }
            // The vertical part is ignored: a title docked Left (3) with MiddleRight gives 3 * 3 +
            // 2 = 11, the same as TopRight or BottomRight.
            int index = (int)Title.Docking * 3 + align;
            foreach (Button b in buttons)
            {
                b.BackColor = (int.Parse(b.Tag.ToString()) == index) ? Color.Orange :
                    SystemColors.ButtonFace;
            }
        }

        /// <summary>
        /// Fills the area appearance and 3D controls from GetSelectedChartArea(), then rebuilds the
        /// axis list for that area.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadAreaProperties()
        {
            isUpdating = true;
            // Area: Appearance
            areaBackColorBox.Color = GetSelectedChartArea().BackColor;
            areaBackSecondaryColorBox.Color = GetSelectedChartArea().BackSecondaryColor;
            areaBackGradientBox.SelectedIndex = (int)GetSelectedChartArea().BackGradientStyle;
            areaBackHatchBox.SelectedIndex = (int)GetSelectedChartArea().BackHatchStyle;
            areaBorderColorBox.Color = GetSelectedChartArea().BorderColor;
            areaBorderDashBox.SelectedIndex = (int)GetSelectedChartArea().BorderDashStyle;
            areaBorderWidthInput.Value = (decimal)GetSelectedChartArea().BorderWidth;
            areaShadowColorBox.Color = GetSelectedChartArea().ShadowColor;
            areaShadowOffsetInput.Value = (decimal)GetSelectedChartArea().ShadowOffset;

            // Area: 3D
            area3DEnableCheck.Checked = GetSelectedChartArea().Area3DStyle.Enable3D;
            // Each 3D angle goes into both a track bar and a numeric input; TrackBar.Value also
            // throws ArgumentOutOfRangeException outside its range, so both controls need ranges
            // covering the area's values.
            area3DInclinationTrack.Value = GetSelectedChartArea().Area3DStyle.Inclination;
            area3DInclinationInput.Value = (decimal)GetSelectedChartArea().Area3DStyle.Inclination;
            area3DRotationTrack.Value = GetSelectedChartArea().Area3DStyle.Rotation;
            area3DRotationInput.Value = (decimal)GetSelectedChartArea().Area3DStyle.Rotation;
            area3DPerspectiveTrack.Value = GetSelectedChartArea().Area3DStyle.Perspective;
            area3DPerspectiveInput.Value = (decimal)GetSelectedChartArea().Area3DStyle.Perspective;
            area3DWallWidthInput.Value = (decimal)GetSelectedChartArea().Area3DStyle.WallWidth;
            area3DPointDepthInput.Value = (decimal)GetSelectedChartArea().Area3DStyle.PointDepth;
            area3DLightStyleBox.SelectedIndex = (int)GetSelectedChartArea().Area3DStyle.LightStyle;
            area3DClusteredCheck.Checked = GetSelectedChartArea().Area3DStyle.IsClustered;

            // Lowered before LoadAxisList, so the combo selection made there happens with
            // isUpdating false.
            isUpdating = false;

            // Runs after the area's controls are filled; the axis names come from that area's Axes
            // collection.
            LoadAxisList();
        }

        /// <summary>
        /// Fills the general and label controls for Axis, rebuilds the custom label and strip line
        /// lists, then calls the grid, tick mark, strip line and custom label loaders.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadAxisProperties()
        {
            isUpdating = true;

            // Axis: General
            axisEnabledCheck.Checked = Axis.Enabled != AxisEnabled.False;
            // The enabled check above is ticked for both Auto and True and cleared only for
            // AxisEnabled.False.
            axisMarginCheck.Checked = Axis.IsMarginVisible;
            axisLogarithmicCheck.Checked = Axis.IsLogarithmic;
            axisReversedCheck.Checked = Axis.IsReversed;
            axisIntervalInput.Value = (decimal)Axis.Interval;
            axisIntervalTypeBox.SelectedIndex = (int)Axis.IntervalType;
            axisLineColorBox.Color = Axis.LineColor;
            axisLineDashBox.SelectedIndex = (int)Axis.LineDashStyle;
            axisLineWidthInput.Value = (decimal)Axis.LineWidth;
            axisInterlacedCheck.Checked = Axis.IsInterlaced;
            axisInterlacedColorBox.Color = Axis.InterlacedColor;
            axisLabelEnabledCheck.Checked = Axis.LabelStyle.Enabled;
            axisLabelFormatBox.Text = Axis.LabelStyle.Format;
            axisLabelFontBox.Text = Converter.ToString(Axis.LabelStyle.Font);
            axisLabelForeColorBox.Color = Axis.LabelStyle.ForeColor;
            axisLabelAngleInput.Value = (decimal)Axis.LabelStyle.Angle;
            axisTitleBox.Text = Axis.Title;
            axisTitleFontBox.Text = Converter.ToString(Axis.TitleFont);
            axisTitleForeColorBox.Color = Axis.TitleForeColor;

            // CustomLabels
            customLabelSelectorBox.SelectedIndex = 0; stripLineSelectorBox.SelectedIndex = 0;
            // Each custom label adds one entry with the same localized caption, so list positions
            // match positions in Axis.CustomLabels.
            customLabelList.Items.Clear();
            foreach (CustomLabel item in Axis.CustomLabels)
            {
                customLabelList.Items.Add(Res.Get(StringTable.StringLookup.UxwQhqoNJ0S(67466)));
            }
            // The first label is selected only when the list is not empty; after Clear with no
            // labels, nothing is selected.
            if (customLabelList.Items.Count > 0) customLabelList.SelectedIndex = 0;
            // StripLines
            stripLineList.Items.Clear();
            foreach (StripLine item in Axis.StripLines)
            {
                stripLineList.Items.Add(Res.Get(StringTable.StringLookup.UxwQhqoNJ0S(67590)));
            }
            if (stripLineList.Items.Count > 0) stripLineList.SelectedIndex = 0;
            // Lowered before the sub-loaders, each of which raises and lowers the flag itself.
            isUpdating = false;
            // The edit button shows only when the second axis entry is selected, and moveUpButton
            // only for the third entry or later.
            customLabelEditButton.Visible = (axisComboBox.SelectedIndex == 1);
            moveUpButton.Visible = (axisComboBox.SelectedIndex > 1);
            // The four sub-loaders write to distinct controls, each from its own object: Grid,
            // GetTickMark(), GetStripLine() and CustomLabel.
            LoadGridProperties();
            LoadTickMarkProperties();
            LoadStripLineProperties();
            LoadCustomLabelProperties();
        }

        /// <summary>
        /// Grid values go into controls whose names refer to custom labels; the dash style index
        /// again assumes the combo follows the enum order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadGridProperties()
        {
            isUpdating = true;
            customLabelVisibleCheckBox.Checked = Grid.Enabled;
            gridColorBox.Color = Grid.LineColor;
            customLabelComboBox.SelectedIndex = (int)Grid.LineDashStyle;
            customLabelPositionUpDown.Value = (decimal)Grid.LineWidth;
            isUpdating = false;
        }

        /// <summary>
        /// GetTickMark() is called once per property, so every call must return the same tick mark
        /// for the controls to agree.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadTickMarkProperties()
        {
            isUpdating = true;
            tickEnabledBox.Checked = GetTickMark().Enabled;
            labelFormatComboBox.SelectedIndex = (int)GetTickMark().TickMarkStyle;
            tickMarkIntervalUpDown.Value = (decimal)GetTickMark().Size;
            gridLineColorComboBox.Color = GetTickMark().LineColor;
            tickDashStyleBox.SelectedIndex = (int)GetTickMark().LineDashStyle;
            tickLineWidthUpDown.Value = (decimal)GetTickMark().LineWidth;
            isUpdating = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadStripLineProperties()
        {
            isUpdating = true;
            // With no strip line, the whole settingsTabControl is disabled and its controls keep
            // their previous values.
            if (GetStripLine() == null)
                settingsTabControl.Enabled = false;
            else
            {
                settingsTabControl.Enabled = true;
                // Offset, width and interval are doubles cast to decimal for the numeric inputs.
                stripIntervalOffsetBox.Value = (decimal)GetStripLine().IntervalOffset;
                stripLineOffsetUpDown.Value = (decimal)GetStripLine().StripWidth;
                stripIntervalBox.Value = (decimal)GetStripLine().Interval;
                stripIntervalOffsetTypeBox.SelectedIndex = (int)GetStripLine().IntervalOffsetType;
                stripWidthTypeBox.SelectedIndex = (int)GetStripLine().StripWidthType;
                stripIntervalTypeBox.SelectedIndex = (int)GetStripLine().IntervalType;
                // Appearance
                stripBackColorBox.Color = GetStripLine().BackColor;
                stripBackSecondaryColorBox.Color = GetStripLine().BackSecondaryColor;
                stripBackGradientBox.SelectedIndex = (int)GetStripLine().BackGradientStyle;
                stripBackHatchBox.SelectedIndex = (int)GetStripLine().BackHatchStyle;
                stripBorderColorBox.Color = GetStripLine().BorderColor;
                stripBorderDashBox.SelectedIndex = (int)GetStripLine().BorderDashStyle;
                settingsSizeUpDown.Value = (decimal)GetStripLine().BorderWidth;
                stripTextBox.Text = GetStripLine().Text;
                settingsPathTextBox.Text = Converter.ToString(GetStripLine().Font);
                stripForeColorBox.Color = GetStripLine().ForeColor;
                settingsStyleComboBox.SelectedIndex = (int)GetStripLine().TextAlignment;
                settingsFontComboBox.SelectedIndex = (int)GetStripLine().TextLineAlignment;
                stripTextOrientationBox.SelectedIndex = (int)GetStripLine().TextOrientation;
            }
            isUpdating = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadCustomLabelProperties()
        {
            isUpdating = true;
            // With no custom label, only the panel is disabled; its fields keep their previous
            // values.
            if (CustomLabel == null)
                customLabelPanel.Enabled = false;
            else
            {
                customLabelPanel.Enabled = true;
                customLabelTextBox.Text = CustomLabel.Text;
                // From and To positions are doubles cast to decimal and must fall within each
                // input's range.
                customLabelFromInput.Value = (decimal)CustomLabel.FromPosition;
                customLabelToInput.Value = (decimal)CustomLabel.ToPosition;
                customLabelRowInput.Value = (decimal)CustomLabel.RowIndex;
                customLabelForeColorBox.Color = CustomLabel.ForeColor;
                customLabelMarkColorBox.Color = CustomLabel.MarkColor;
                customLabelMarkBox.SelectedIndex = (int)CustomLabel.LabelMark;
            }
            isUpdating = false;
        }

        /// <summary>
        /// Lists every area of GetChart() by name and selects the first. It does not touch
        /// isUpdating.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void LoadChartAreaList()
        {
            chartAreaBox.Items.Clear();
            foreach (ChartArea area in GetChart().ChartAreas)
            {
                chartAreaBox.Items.Add(area.Name);
            }
            // Assumes at least one chart area; on an empty list, setting SelectedIndex to 0 throws
            // ArgumentOutOfRangeException.
            chartAreaBox.SelectedIndex = 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadAxisList()
        {
            axisComboBox.Items.Clear();
            foreach (Axis item in GetSelectedChartArea().Axes)
            {
                axisComboBox.Items.Add(item.Name);
            }
            // The axes page is disabled when the area has no axes; otherwise the first axis is
            // selected.
            axesPage2.Enabled = axisComboBox.Items.Count > 0;
            if (axisComboBox.Items.Count > 0) axisComboBox.SelectedIndex = 0;
        }

        /// <summary>
        /// Invokes SettingsChanged with this control as sender and EventArgs.Empty.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RaiseChanged()
        {
            // The null check skips the call when no handler is attached.
            if (SettingsChanged != null)
                SettingsChanged(this, EventArgs.Empty);
        }
    }
}
