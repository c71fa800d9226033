/*
 * Event handlers for a chart editor panel that copy each edited control value onto the chart, a
 * chart area, an axis, or a custom label, grid, tick mark, strip line or legend, then call
 * OnChanged. Most handlers return at once while the shared updating flag is set, so values written
 * into the controls by code are not written back to the chart. Combo box indexes are cast straight
 * to enum values, so each list must keep the enum's declaration order. Whole charts can be loaded
 * from an embedded template, loaded from a file or saved to a file; loading ends with
 * RefreshEditor so every control shows the new chart.
 */
using System;
using System.Windows.Forms;
using FastReport;
using FastReport.Utils;
using FastReport.Data;
using System.Windows.Forms.DataVisualization.Charting;
using System.Drawing;
using System.IO;

namespace ChartEditor
{
  internal partial class ChartEditorControl : UserControl
  {
    #region Private Methods

    /// <summary>
    /// Resolves the selected combo item by name through GetReport().GetDataSource and hands that
    /// one source to the chart and to both auto-series combo boxes. The two combo boxes then list
    /// columns from the same source the chart reads.
    /// </summary>
    private void OnDataSourceSelected(object sender, EventArgs e)
    {
      if (updating) return;
      DataSourceBase dataSource = GetReport().GetDataSource((string)cbxDataSource.Items[cbxDataSource.SelectedIndex]);
      GetChartObject().DataSource = dataSource;
      cbxAutoSeriesColumn.DataSource = dataSource;
      cbxAutoSeriesColor.DataSource = dataSource;
      OnChanged();
    }

    private void OnEditExpressionClick(object sender, EventArgs e)
    {
      // Only tbFilter.Text is written here. OnFilterChanged is what copies the text into the
      // chart's Filter.
      tbFilter.Text = Editors.EditExpression(GetReport(), tbFilter.Text);
    }

    private void OnFilterChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The filter text is stored as typed, and an empty box gives an empty filter.
      GetChartObject().Filter = tbFilter.Text;
      OnChanged();
    }

    /// <summary>
    /// This handler has no updating check, so a value put into the combo box by code is also
    /// written to AutoSeriesColumn and reported through OnChanged.
    /// </summary>
    private void OnAutoSeriesColumnChanged(object sender, EventArgs e)
    {
      GetChartObject().AutoSeriesColumn = cbxAutoSeriesColumn.Text;
      OnChanged();
    }

    private void OnAutoSeriesColorChanged(object sender, EventArgs e)
    {
      GetChartObject().AutoSeriesColor = cbxAutoSeriesColor.Text;
      OnChanged();
    }

    private void OnAutoSeriesSortOrderChanged(object sender, EventArgs e)
    {
      // The index is cast to FastReport.SortOrder, so item 0 maps to the enum's first member, item
      // 1 to its second, and so on.
      GetChartObject().AutoSeriesSortOrder = (FastReport.SortOrder)cbxAutoSeriesSortOrder.SelectedIndex;
      OnChanged();
    }

    private void OnAlignXValuesChanged(object sender, EventArgs e)
    {
      GetChartObject().AlignXValues = cbAlignXValues.Checked;
      OnChanged();
    }

    /// <summary>
    /// Shared by the template and file loaders. The stream is read into a temporary Chart with all
    /// serialization content enabled, then ChartHelper.AssignChart receives the edited chart and
    /// the temporary one. The temporary chart is disposed when the using block ends, so only what
    /// AssignChart carries over remains. RefreshEditor runs before OnChanged so the controls show
    /// the loaded chart.
    /// </summary>
    private void LoadChartFromStream(Stream stream)
    {
      using (Chart chart = new Chart())
      {
        // Setting SerializationContents.All before Load makes the serializer read every part of
        // the saved chart, not only its default subset.
        chart.Serializer.Content = SerializationContents.All;
        chart.Serializer.Load(stream);
        ChartHelper.AssignChart(GetChart(), chart);
      }
      RefreshEditor();
      OnChanged();
    }

    private void OnTemplateSelected(object sender, EventArgs e)
    {
      // Index 0 is skipped, so choosing the first entry loads nothing. The updating check stops a
      // template from loading while the list is filled by code.
      if (updating || cbxTemplate.SelectedIndex == 0) return;
      string templateName = (string)cbxTemplate.SelectedItem;
      // The resource name is the selected template name placed between two decoded string parts.
      // The stream is disposed after LoadChartFromStream returns.
      using (Stream stream = ResourceLoader.GetStream(StringDecoder.Decode("TQBTAEMAaABhAHIAdAAuAA==") + templateName + StringDecoder.Decode("LgB4AG0AbAA=")))
      {
        LoadChartFromStream(stream);
      }
    }

    private void OnOpenChartClick(object sender, EventArgs e)
    {
      using (OpenFileDialog dialog = new OpenFileDialog())
      {
        dialog.Filter = Res.Get("");
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // The file is opened read-only and closed by the using block once the chart has been
          // loaded.
          using (FileStream stream = new FileStream(dialog.FileName, FileMode.Open, FileAccess.Read))
          {
            LoadChartFromStream(stream);
          }
        }
      }
    }

    private void OnSaveChartClick(object sender, EventArgs e)
    {
      using (SaveFileDialog dialog = new SaveFileDialog())
      {
        dialog.Filter = Res.Get("");
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          // Content is set to All on the live chart's own serializer before saving, and the
          // setting stays on that serializer afterwards.
          GetChart().Serializer.Content = SerializationContents.All;
          GetChart().Serializer.Save(dialog.FileName);
        }
      }
    }

    private void OnChartBackColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetChart().BackColor = cbChartBackColor.Color;
      OnChanged();
    }

    private void OnChartBackSecondaryColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetChart().BackSecondaryColor = cbChartBackSecondaryColor.Color;
      OnChanged();
    }

    private void OnChartBackGradientChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Like the other enum combo boxes, the index maps directly, so the gradient list must match
      // the GradientStyle member order.
      GetChart().BackGradientStyle = (GradientStyle)cbxChartBackGradient.SelectedIndex;
      OnChanged();
    }

    private void OnChartBackHatchChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetChart().BackHatchStyle = (ChartHatchStyle)cbxChartBackHatch.SelectedIndex;
      OnChanged();
    }

    private void OnChartBorderSkinChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Only the skin style is changed here; the border skin's other properties are left as they
      // are.
      GetChart().BorderSkin.SkinStyle = (BorderSkinStyle)cbxChartBorderSkin.SelectedIndex;
      OnChanged();
    }

    private void OnChartBorderlineColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetChart().BorderlineColor = cbChartBorderlineColor.Color;
      OnChanged();
    }

    private void OnChartBorderlineDashChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetChart().BorderlineDashStyle = (ChartDashStyle)cbxChartBorderlineDash.SelectedIndex;
      OnChanged();
    }

    private void OnChartBorderlineWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // NumericUpDown.Value is a decimal, so the cast to int drops any fraction.
      GetChart().BorderlineWidth = (int)udChartBorderlineWidth.Value;
      OnChanged();
    }

    private void OnChartPaletteChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetChart().Palette = (ChartColorPalette)cbxChartPalette.SelectedIndex;
      OnChanged();
    }

    /// <summary>
    /// Reloads the area controls from the current chart area through LoadAreaSettings and writes
    /// nothing to the chart, so OnChanged is not called.
    /// </summary>
    private void OnArcRequested(object sender, EventArgs e)
    {
      if (updating) return;
      LoadAreaSettings();
    }

    private void OnAreaBackColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Every area handler writes to GetSelectedChartArea(), so its result follows whichever area
      // is selected at the moment the event fires.
      GetSelectedChartArea().BackColor = cbAreaBackColor.Color;
      OnChanged();
    }

    private void OnAreaBackSecondaryColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().BackSecondaryColor = cbAreaBackSecondaryColor.Color;
      OnChanged();
    }

    private void OnAreaBackGradientChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().BackGradientStyle = (GradientStyle)cbxAreaBackGradient.SelectedIndex;
      OnChanged();
    }

    private void OnAreaBackHatchChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().BackHatchStyle = (ChartHatchStyle)cbxAreaBackHatch.SelectedIndex;
      OnChanged();
    }

    private void OnAreaBorderColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().BorderColor = cbAreaBorderColor.Color;
      OnChanged();
    }

    private void OnAreaBorderDashChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().BorderDashStyle = (ChartDashStyle)cbxAreaBorderDash.SelectedIndex;
      OnChanged();
    }

    private void OnAreaBorderWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().BorderWidth = (int)udAreaBorderWidth.Value;
      OnChanged();
    }

    private void OnAreaShadowColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().ShadowColor = cbAreaShadowColor.Color;
      OnChanged();
    }

    private void OnAreaShadowOffsetChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().ShadowOffset = (int)udAreaShadowOffset.Value;
      OnChanged();
    }

    private void OnArea3DEnabledChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().Area3DStyle.Enable3D = cbEnable3D.Checked;
      OnChanged();
    }

    /// <summary>
    /// The track bar and the numeric box show the same inclination and are kept in step. updating
    /// is set first, so when one control changes the other, the other's change event re-enters this
    /// handler and returns at the guard. For example, dragging tbInclination to 30 sets
    /// udInclination to 30, whose event returns at once, and then Inclination becomes 30.
    /// </summary>
    private void OnArea3DInclinationChanged(object sender, EventArgs e)
    {
      if (updating) return;
      updating = true;
      if (sender == tbInclination)
        udInclination.Value = (decimal)tbInclination.Value;
      else
        tbInclination.Value = (int)udInclination.Value;
      // Both branches end with equal values, so the track bar value is used whichever control sent
      // the event.
      GetSelectedChartArea().Area3DStyle.Inclination = tbInclination.Value;
      // updating is cleared before OnChanged, so whatever OnChanged triggers sees the flag in its
      // normal state.
      updating = false;
      OnChanged();
    }

    /// <summary>
    /// Same scheme as inclination: each control mirrors the other under the updating flag, and the
    /// track bar value is written to Rotation.
    /// </summary>
    private void OnArea3DRotationChanged(object sender, EventArgs e)
    {
      if (updating) return;
      updating = true;
      if (sender == tbRotation)
        udRotation.Value = (decimal)tbRotation.Value;
      else
        tbRotation.Value = (int)udRotation.Value;
      GetSelectedChartArea().Area3DStyle.Rotation = tbRotation.Value;
      updating = false;
      OnChanged();
    }

    /// <summary>
    /// Same scheme as inclination, with the track bar value written to Perspective.
    /// </summary>
    private void OnArea3DPerspectiveChanged(object sender, EventArgs e)
    {
      if (updating) return;
      updating = true;
      if (sender == tbPerspective)
        udPerspective.Value = (decimal)tbPerspective.Value;
      else
        tbPerspective.Value = (int)udPerspective.Value;
      GetSelectedChartArea().Area3DStyle.Perspective = tbPerspective.Value;
      updating = false;
      OnChanged();
    }

    private void OnArea3DWallWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The decimal value of the numeric box is truncated to an int wall width.
      GetSelectedChartArea().Area3DStyle.WallWidth = (int)udWallWidth.Value;
      OnChanged();
    }

    private void OnArea3DPointDepthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().Area3DStyle.PointDepth = (int)udPointDepth.Value;
      OnChanged();
    }

    private void OnArea3DLightStyleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().Area3DStyle.LightStyle = (LightStyle)cbxLightStyle.SelectedIndex;
      OnChanged();
    }

    private void OnArea3DClusteredChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedChartArea().Area3DStyle.IsClustered = cbClustered.Checked;
      OnChanged();
    }

    /// <summary>
    /// Reloads the axis controls for the selected axis without changing the chart.
    /// </summary>
    private void OnAxisSettingsRefreshRequested(object sender, EventArgs e)
    {
      if (updating) return;
      LoadAxisSettings();
    }

    /// <summary>
    /// ChartHelper.AssignAxis receives the selected axis and the area's AxisX. LoadAxisSettings
    /// then refreshes the controls from the selected axis before the change is reported. There is
    /// no updating check here.
    /// </summary>
    private void OnAxisXSettingsApplied(object sender, EventArgs e)
    {
      ChartHelper.AssignAxis(GetSelectedAxis(), GetSelectedChartArea().AxisX);
      LoadAxisSettings();
      OnChanged();
    }

    /// <summary>
    /// Index 2 picks the area's X axis and every other index picks its Y axis.
    /// ChartHelper.AssignAxis then receives the selected axis and that one, and the axis controls
    /// are reloaded.
    /// </summary>
    private void OnAxisSelectionChanged(object sender, EventArgs e)
    {
      Axis axis = cbxAxis.SelectedIndex == 2 ? GetSelectedChartArea().AxisX : GetSelectedChartArea().AxisY;
      ChartHelper.AssignAxis(GetSelectedAxis(), axis);
      LoadAxisSettings();
      OnChanged();
    }

    private void OnAxisEnabledChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // A checked box gives AxisEnabled.Auto rather than True, so the chart still decides whether
      // to show the axis; unchecked forces it off.
      GetSelectedAxis().Enabled = cbAxisEnabled.Checked ? AxisEnabled.Auto : AxisEnabled.False;
      OnChanged();
    }

    private void OnAxisMarginVisibleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().IsMarginVisible = cbAxisMarginVisible.Checked;
      OnChanged();
    }

    private void OnAxisLogarithmicChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().IsLogarithmic = cbAxisLogarithmic.Checked;
      OnChanged();
    }

    private void OnAxisReversedChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().IsReversed = cbAxisReversed.Checked;
      OnChanged();
    }

    private void OnAxisIntervalChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The decimal value is widened to double, so fractional intervals such as 0.5 are kept.
      GetSelectedAxis().Interval = (double)udAxisInterval.Value;
      OnChanged();
    }

    private void OnAxisIntervalTypeChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The index maps straight to DateTimeIntervalType, so item 0 is that enum's first member.
      GetSelectedAxis().IntervalType = (DateTimeIntervalType)cbxAxisIntervalType.SelectedIndex;
      OnChanged();
    }

    private void OnAxisInterlacedChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().IsInterlaced = cbAxisInterlaced.Checked;
      OnChanged();
    }

    private void OnAxisLineColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LineColor = cbAxisLineColor.Color;
      OnChanged();
    }

    private void OnAxisLineDashChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LineDashStyle = (ChartDashStyle)cbxAxisLineDash.SelectedIndex;
      OnChanged();
    }

    private void OnAxisLineWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LineWidth = (int)udAxisLineWidth.Value;
      OnChanged();
    }

    private void OnAxisInterlacedColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().InterlacedColor = cbAxisInterlacedColor.Color;
      OnChanged();
    }

    private void OnAxisLabelEnabledChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LabelStyle.Enabled = cbAxisLabelEnabled.Checked;
      OnChanged();
    }

    private void OnAxisLabelFormatChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LabelStyle.Format = tbAxisLabelFormat.Text;
      OnChanged();
    }

    /// <summary>
    /// Opens a font dialog with the current label font. Only OK writes the font to the axis, shows
    /// it in tbAxisLabelFont through Converter.ToString and reports the change; Cancel leaves
    /// everything as it was. No updating check is needed because the handler is driven by a click.
    /// </summary>
    private void OnAxisLabelFontClick(object sender, EventArgs e)
    {
      using (FontDialog dialog = new FontDialog())
      {
        dialog.Font = GetSelectedAxis().LabelStyle.Font;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          GetSelectedAxis().LabelStyle.Font = dialog.Font;
          tbAxisLabelFont.Text = Converter.ToString(dialog.Font);
          OnChanged();
        }
      }
    }

    private void OnAxisLabelForeColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LabelStyle.ForeColor = cbAxisLabelForeColor.Color;
      OnChanged();
    }

    private void OnAxisLabelAngleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().LabelStyle.Angle = (int)udAxisLabelAngle.Value;
      OnChanged();
    }

    private void OnAxisTitleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().Title = tbAxisTitle.Text;
      OnChanged();
    }

    /// <summary>
    /// Same flow as the label font: the dialog starts from TitleFont, and the axis and the text box
    /// are updated only on OK.
    /// </summary>
    private void OnAxisTitleFontClick(object sender, EventArgs e)
    {
      using (FontDialog dialog = new FontDialog())
      {
        dialog.Font = GetSelectedAxis().TitleFont;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          GetSelectedAxis().TitleFont = dialog.Font;
          tbAxisTitleFont.Text = Converter.ToString(dialog.Font);
          OnChanged();
        }
      }
    }

    private void OnAxisTitleForeColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedAxis().TitleForeColor = cbAxisTitleForeColor.Color;
      OnChanged();
    }

    /// <summary>
    /// Reloads the custom label controls through LoadCustomLabelSettings and changes nothing on the
    /// chart.
    /// </summary>
    private void OnAxisResetRequested(object sender, EventArgs e)
    {
      if (updating) return;
      LoadCustomLabelSettings();
    }

    /// <summary>
    /// The new label is added to the axis and a matching entry to the list box at the same
    /// position, which keeps list item i matched to CustomLabels[i]. Selecting the last item makes
    /// the new label current for the edit controls.
    /// </summary>
    private void OnCustomLabelAdded(object sender, EventArgs e)
    {
      CustomLabel label = new CustomLabel();
      GetSelectedAxis().CustomLabels.Add(label);
      lbxCustomLabels.Items.Add(Res.Get(""));
      lbxCustomLabels.SelectedIndex = lbxCustomLabels.Items.Count - 1;
      OnChanged();
    }

    /// <summary>
    /// The entry is removed at the same index from both the list box and the axis collection, which
    /// keeps their positions matched. The selection then moves to the next item, or to the previous
    /// one when the last was removed. For example, removing index 2 of 3 leaves 2 items, so index
    /// becomes 1. Removing the only item leaves index at -1 and no selection is set.
    /// </summary>
    private void OnCustomLabelRemoved(object sender, EventArgs e)
    {
      int index = lbxCustomLabels.SelectedIndex;
      lbxCustomLabels.Items.RemoveAt(index);
      GetSelectedAxis().CustomLabels.RemoveAt(index);
      if (index >= lbxCustomLabels.Items.Count)
        index--;
      if (index >= 0)
        lbxCustomLabels.SelectedIndex = index;
      OnChanged();
    }

    private void OnCustomLabelTextChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Every custom label handler writes to GetSelectedCustomLabel(), so its result follows the
      // list box selection.
      GetSelectedCustomLabel().Text = tbCustomLabelText.Text;
      OnChanged();
    }

    private void OnCustomLabelFromChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The decimal value becomes a double axis position, and the fraction is kept.
      GetSelectedCustomLabel().FromPosition = (double)udCustomLabelFrom.Value;
      OnChanged();
    }

    private void OnCustomLabelToChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedCustomLabel().ToPosition = (double)udCustomLabelTo.Value;
      OnChanged();
    }

    private void OnCustomLabelRowIndexChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedCustomLabel().RowIndex = (int)udCustomLabelRowIndex.Value;
      OnChanged();
    }

    private void OnCustomLabelForeColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedCustomLabel().ForeColor = cbCustomLabelForeColor.Color;
      OnChanged();
    }

    private void OnCustomLabelMarkColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedCustomLabel().MarkColor = cbCustomLabelMarkColor.Color;
      OnChanged();
    }

    private void OnCustomLabelMarkStyleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The index maps straight to LabelMarkStyle, so the mark list must follow that enum's order.
      GetSelectedCustomLabel().LabelMark = (LabelMarkStyle)cbxCustomLabelMark.SelectedIndex;
      OnChanged();
    }

    /// <summary>
    /// Reloads the grid controls through LoadGridSettings and makes no change to the chart.
    /// </summary>
    private void OnResetViewRequested(object sender, EventArgs e)
    {
      if (updating) return;
      LoadGridSettings();
    }

    private void OnGridEnabledChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Grid handlers write to GetSelectedGrid(), so the grid in use when the event fires receives
      // the value.
      GetSelectedGrid().Enabled = cbGridEnabled.Checked;
      OnChanged();
    }

    private void OnGridLineColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedGrid().LineColor = cbGridLineColor.Color;
      OnChanged();
    }

    private void OnGridLineDashChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedGrid().LineDashStyle = (ChartDashStyle)cbxGridLineDash.SelectedIndex;
      OnChanged();
    }

    private void OnGridLineWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedGrid().LineWidth = (int)udGridLineWidth.Value;
      OnChanged();
    }

    /// <summary>
    /// Reloads the tick mark controls through LoadTickMarkSettings and makes no change to the
    /// chart.
    /// </summary>
    private void OnGridRefreshRequested(object sender, EventArgs e)
    {
      if (updating) return;
      LoadTickMarkSettings();
    }

    private void OnTickMarksEnabledChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedTickMark().Enabled = cbTickMarksEnabled.Checked;
      OnChanged();
    }

    private void OnTickMarkStyleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedTickMark().TickMarkStyle = (TickMarkStyle)cbxTickMarkStyle.SelectedIndex;
      OnChanged();
    }

    private void OnTickMarkSizeChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The decimal value is narrowed to float for the tick mark size.
      GetSelectedTickMark().Size = (float)udTickMarkSize.Value;
      OnChanged();
    }

    private void OnTickMarkLineColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedTickMark().LineColor = cbTickMarkLineColor.Color;
      OnChanged();
    }

    private void OnTickMarkLineDashChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedTickMark().LineDashStyle = (ChartDashStyle)cbxTickMarkLineDash.SelectedIndex;
      OnChanged();
    }

    private void OnTickMarkLineWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedTickMark().LineWidth = (int)udTickMarkLineWidth.Value;
      OnChanged();
    }

    /// <summary>
    /// Reloads the strip line controls through LoadStripLineSettings and makes no change to the
    /// chart.
    /// </summary>
    private void OnStripLinesRefreshRequested(object sender, EventArgs e)
    {
      if (updating)
        return;
      LoadStripLineSettings();
    }

    /// <summary>
    /// Same pairing as custom labels: the strip line is added to the selected axis and a list entry
    /// at the matching index, and the new entry becomes selected.
    /// </summary>
    private void OnStripLineAdded(object sender, EventArgs e)
    {
      StripLine stripLine = new StripLine();
      GetSelectedAxis().StripLines.Add(stripLine);
      lbxStripLines.Items.Add(Res.Get(""));
      lbxStripLines.SelectedIndex = lbxStripLines.Items.Count - 1;
      OnChanged();
    }

    /// <summary>
    /// Removes at one index from both the list box and the axis StripLines, then selects the next
    /// entry, or the previous one after removing the last. Removing the only strip line leaves
    /// nothing selected.
    /// </summary>
    private void OnStripLineRemoved(object sender, EventArgs e)
    {
      int index = lbxStripLines.SelectedIndex;
      lbxStripLines.Items.RemoveAt(index);
      GetSelectedAxis().StripLines.RemoveAt(index);
      if (index >= lbxStripLines.Items.Count)
        index--;
      if (index >= 0)
        lbxStripLines.SelectedIndex = index;
      OnChanged();
    }

    private void OnStripIntervalOffsetChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Strip line handlers write to GetSelectedStripLine(), so the value goes to the strip line
      // selected in lbxStripLines.
      GetSelectedStripLine().IntervalOffset = (double)udStripIntervalOffset.Value;
      OnChanged();
    }

    private void OnStripWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().StripWidth = (double)udStripWidth.Value;
      OnChanged();
    }

    private void OnStripIntervalChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().Interval = (double)udStripInterval.Value;
      OnChanged();
    }

    private void OnStripIntervalOffsetTypeChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The offset, width and interval types each map their combo index straight to
      // DateTimeIntervalType.
      GetSelectedStripLine().IntervalOffsetType = (DateTimeIntervalType)cbxStripIntervalOffsetType.SelectedIndex;
      OnChanged();
    }

    private void OnStripWidthTypeChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().StripWidthType = (DateTimeIntervalType)cbxStripWidthType.SelectedIndex;
      OnChanged();
    }

    private void OnStripIntervalTypeChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().IntervalType = (DateTimeIntervalType)cbxStripIntervalType.SelectedIndex;
      OnChanged();
    }

    private void OnStripBackColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BackColor = cbStripBackColor.Color;
      OnChanged();
    }

    private void OnStripBackSecondaryColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BackSecondaryColor = cbStripBackSecondaryColor.Color;
      OnChanged();
    }

    private void OnStripBackGradientChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BackGradientStyle = (GradientStyle)cbxStripBackGradient.SelectedIndex;
      OnChanged();
    }

    private void OnStripBackHatchChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BackHatchStyle = (ChartHatchStyle)cbxStripBackHatch.SelectedIndex;
      OnChanged();
    }

    private void OnStripBorderColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BorderColor = cbStripBorderColor.Color;
      OnChanged();
    }

    private void OnStripBorderDashChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BorderDashStyle = (ChartDashStyle)cbxStripBorderDash.SelectedIndex;
      OnChanged();
    }

    private void OnStripBorderWidthChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().BorderWidth = (int)udStripBorderWidth.Value;
      OnChanged();
    }

    private void OnStripTextChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().Text = tbStripText.Text;
      OnChanged();
    }

    /// <summary>
    /// Same flow as the axis fonts: the dialog starts from the strip line's font, and the strip
    /// line and tbStripFont are updated only on OK.
    /// </summary>
    private void OnStripFontClick(object sender, EventArgs e)
    {
      using (FontDialog dialog = new FontDialog())
      {
        dialog.Font = GetSelectedStripLine().Font;
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          GetSelectedStripLine().Font = dialog.Font;
          tbStripFont.Text = Converter.ToString(dialog.Font);
          OnChanged();
        }
      }
    }

    private void OnStripForeColorChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().ForeColor = cbStripForeColor.Color;
      OnChanged();
    }

    private void OnStripTextAlignmentChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // StringAlignment members are Near, Center and Far in that order, so the combo list must
      // follow it. Index 0 gives Near.
      GetSelectedStripLine().TextAlignment = (StringAlignment)cbxStripTextAlignment.SelectedIndex;
      OnChanged();
    }

    private void OnStripTextLineAlignmentChanged(object sender, EventArgs e)
    {
      if (updating) return;
      GetSelectedStripLine().TextLineAlignment = (StringAlignment)cbxStripTextLineAlignment.SelectedIndex;
      OnChanged();
    }

    private void OnStripTextOrientationChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The index maps straight to TextOrientation, so the combo list must follow that enum's
      // order.
      GetSelectedStripLine().TextOrientation = (TextOrientation)cbxStripTextOrientation.SelectedIndex;
      OnChanged();
    }

    private void OnLegendEnabledChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // Legend handlers write to whatever GetLegend() returns when the event fires.
      GetLegend().Enabled = cbLegendEnabled.Checked;
      OnChanged();
    }

    private void OnLegendStyleChanged(object sender, EventArgs e)
    {
      if (updating) return;
      // The index maps straight to LegendStyle, so the style list must follow that enum's order.
      GetLegend().LegendStyle = (LegendStyle)cbxLegendStyle.SelectedIndex;
      OnChanged();
    }
    #endregion
  }
}
