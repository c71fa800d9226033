/*
 * Copies values from the editor's controls into the chart's grid, axis tick mark, strip lines,
 * legend and title, and tells listeners about each edit through RaiseChanged. The value handlers
 * share one pattern: return while isUpdating is set, write one property on the shared object
 * (Grid, GetTickMark(), GetStripLine(), Legend, Title or Chart), then call RaiseChanged. Combo
 * boxes are mapped to enums by casting SelectedIndex, and position buttons carry an integer Tag
 * that encodes docking and alignment. stripLineList is kept in step with Axis.StripLines by index,
 * and the font buttons open a modal FontDialog.
 */
using System;

using System.Windows.Forms;

using FastReport.Utils;


using FastReport.Controls;



namespace ChartEditor


{
    internal partial class ChartEditorControl : UserControl
    {

        /// <summary>
        /// Copies the check state of customLabelVisibleCheckBox into Grid.Enabled. Like most
        /// handlers here, it returns early while isUpdating is set, so values can be pushed into
        /// the controls without being written back into the chart or reported as a change.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onGridEnabledChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Grid.Enabled = customLabelVisibleCheckBox.Checked;

            // RaiseChanged comes after the assignment, so anything that reacts to it already sees
            // the new grid state.
            RaiseChanged();

        }



        /// <summary>
        /// Reads gridColorBox.Color at the moment the event fires, so the grid line takes whatever
        /// color the box currently shows.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onGridColorChanged(object a, EventArgs b)

        {



            if (isUpdating)

                return;

            Grid.LineColor = gridColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onGridDashStyleChanged(object a, EventArgs b)

        {



            if (isUpdating)

                return;



            // SelectedIndex is cast straight to ChartDashStyle, so the combo items must be in the
            // enum's declared order. For example, index 0 becomes ChartDashStyle.NotSet and index
            // 5 becomes ChartDashStyle.Solid.
            Grid.LineDashStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle)customLabelComboBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onGridWidthChanged(object a, EventArgs b)

        {



            if (isUpdating)

                return;

            // NumericUpDown.Value is a decimal, and the cast to int truncates toward zero, so a
            // value of 2.9 gives a grid line width of 2.
            Grid.LineWidth = (int)customLabelPositionUpDown.Value;



            RaiseChanged();

        }



        /// <summary>
        /// Reloads the tick mark settings into the controls instead of changing the chart, so it
        /// raises no change. The isUpdating guard keeps it from running while that flag is set.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onAxisRefreshRequested(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            LoadTickMarkProperties();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTickEnabledChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // GetTickMark() is called on every write rather than cached, so each handler acts on
            // whichever tick mark it returns at the time of the event.
            GetTickMark().Enabled = tickEnabledBox.Checked;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTickMarkStyleChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The index maps to TickMarkStyle by numeric value, so index 0 gives
            // TickMarkStyle.None. The combo's items must follow the enum's order for the other
            // indexes to land correctly.
            GetTickMark().TickMarkStyle = (global::System.Windows.Forms.DataVisualization.Charting.TickMarkStyle)labelFormatComboBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTickSizeChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The decimal from the up-down box is converted to float for the tick mark size; a
            // value of 1.5 stays 1.5.
            GetTickMark().Size = (float)(float)tickMarkIntervalUpDown.Value;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTickLineColorChanged(object a, EventArgs b)

        {



            if (isUpdating)

                return;

            GetTickMark().LineColor = gridLineColorComboBox.Color;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTickDashStyleChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Uses the same index-to-ChartDashStyle mapping as the grid dash handler, so
            // tickDashStyleBox needs its items in the same enum order.
            GetTickMark().LineDashStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle)tickDashStyleBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTickWidthChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Truncates the decimal width to an int, as the grid width handler does.
            GetTickMark().LineWidth = (int)tickLineWidthUpDown.Value;

            RaiseChanged();

        }



        /// <summary>
        /// Reloads the strip line editors from the chart. It writes nothing and so raises no
        /// change.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripLinesRefreshRequested(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            LoadStripLineProperties();

        }





        /// <summary>
        /// Appends a strip line with default settings to Axis.StripLines and adds a matching
        /// caption to stripLineList. This handler has no isUpdating check and runs on every event
        /// it receives.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripLineAdded(object a, EventArgs b)

        {

            var stripLine = new System.Windows.Forms.DataVisualization.Charting.StripLine();

            // The chart collection and the list box are kept parallel: item n of stripLineList
            // stands for Axis.StripLines[n]. The remove handler relies on this, because it deletes
            // the same index from both.
            Axis.StripLines.Add(stripLine);



            // The caption comes from the resource table through Res.Get, so every new entry gets
            // the same localized text rather than a name of its own.
            stripLineList.Items.Add(Res.Get(StringTable.StringLookup.UxwQhqoNJ0S(67590)));

            // Selects the new last item, making it the current entry. With two existing lines, the
            // count becomes 3 and index 2 is selected.
            stripLineList.SelectedIndex = stripLineList.Items.Count - 1;



            RaiseChanged();

        }



        /// <summary>
        /// Removes the selected strip line from both stripLineList and Axis.StripLines at the same
        /// index, which keeps the two collections aligned. It then moves the selection to a
        /// neighbouring entry.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripLineRemoved(object a, EventArgs b)

        {

            var i = stripLineList.SelectedIndex;

            stripLineList.Items.RemoveAt(i);

            Axis.StripLines.RemoveAt(i);

            // If the removed item was the last one, the index now points past the end, so it steps
            // back by one. With three items and index 2 removed, the count is 2 and 2 <= 2, so
            // index 1 is selected. Removing index 0 of three leaves i at 0, which now holds the
            // former second line.
            if (stripLineList.Items.Count <= i)

                i--;

            // Removing the only item leaves a count of 0, so i becomes -1, no selection is set and
            // the list ends up empty.
            if (i >= 0)

                stripLineList.SelectedIndex = i;



            RaiseChanged();

        }



        /// <summary>
        /// Converts the decimal from stripIntervalOffsetBox to double and stores it as
        /// IntervalOffset on the strip line that GetStripLine() returns.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripIntervalOffsetChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            GetStripLine().IntervalOffset = (double)(double)stripIntervalOffsetBox.Value;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripWidthChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // StripWidth is fed from stripLineOffsetUpDown; the decimal is converted to double
            // without rounding.
            GetStripLine().StripWidth = (double)(double)stripLineOffsetUpDown.Value;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripIntervalChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Sets the repeat interval of the current strip line from stripIntervalBox, converted
            // from decimal to double.
            GetStripLine().Interval = (double)(double)stripIntervalBox.Value;

            RaiseChanged();

        }





        /// <summary>
        /// The index is cast to DateTimeIntervalType, whose first member, Auto, has the value 0.
        /// The combo's items must follow the enum order for each index to pick the intended unit.
        /// The width type and interval type handlers below use the same mapping.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripIntervalOffsetTypeChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            GetStripLine().IntervalOffsetType = (global::System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType)stripIntervalOffsetTypeBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripWidthTypeChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            GetStripLine().StripWidthType = (global::System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType)stripWidthTypeBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripIntervalTypeChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            GetStripLine().IntervalType = (global::System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType)stripIntervalTypeBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBackColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Writes the primary back color of the current strip line from stripBackColorBox.
            GetStripLine().BackColor = stripBackColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBackSecondaryColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Writes the secondary back color. It pairs with the primary color when a gradient or
            // hatch style is in use.
            GetStripLine().BackSecondaryColor = stripBackSecondaryColorBox.Color;

            RaiseChanged();

        }







        /// <summary>
        /// The index maps to GradientStyle by value, so index 0 gives GradientStyle.None.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBackGradientChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Cast from stripBackGradientBox.SelectedIndex, so the combo order has to match the
            // enum.
            GetStripLine().BackGradientStyle = (global::System.Windows.Forms.DataVisualization.Charting.GradientStyle)stripBackGradientBox.SelectedIndex;

            RaiseChanged();

        }





        /// <summary>
        /// The index maps to ChartHatchStyle by value, so index 0 gives ChartHatchStyle.None.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBackHatchChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            GetStripLine().BackHatchStyle = (System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle)stripBackHatchBox.SelectedIndex;

            RaiseChanged();

        }







        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBorderColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            GetStripLine().BorderColor = stripBorderColorBox.Color;

            RaiseChanged();

        }







        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBorderDashChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Uses the same ChartDashStyle index mapping as the other dash handlers.
            GetStripLine().BorderDashStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle)stripBorderDashBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripBorderWidthChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // BorderWidth is taken from settingsSizeUpDown, and the cast truncates any fraction
            // toward zero.
            GetStripLine().BorderWidth = (int)settingsSizeUpDown.Value;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripTextChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Runs on every text change event, so each keystroke writes the full text to the strip
            // line and raises a change.
            GetStripLine().Text = stripTextBox.Text;

            RaiseChanged();

        }





        /// <summary>
        /// Opens a FontDialog seeded with the strip line's current font. It has no isUpdating
        /// check. Only when the user confirms with OK is the font stored, the text box updated and
        /// a change raised; Cancel leaves everything untouched. The using block disposes the dialog
        /// in both cases.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripFontClicked(object a, EventArgs b)

        {

            using (System.Windows.Forms.FontDialog fontDialog = new FontDialog())

            {

                fontDialog.Font = GetStripLine().Font;

                if (fontDialog.ShowDialog() == DialogResult.OK)

                {

                    GetStripLine().Font = fontDialog.Font;

                    // settingsPathTextBox shows the chosen font as text produced by
                    // Converter.ToString. It is refreshed only after a confirmed choice, so it
                    // keeps showing the font last applied.
                    settingsPathTextBox.Text = Converter.ToString(fontDialog.Font);

                    RaiseChanged();

                }

            }

        }







        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripForeColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Writes the strip line's text color from stripForeColorBox.
            GetStripLine().ForeColor = stripForeColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripTextAlignChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The index is cast to System.Drawing.StringAlignment: 0 is Near, 1 is Center and 2 is
            // Far.
            GetStripLine().TextAlignment = (global::System.Drawing.StringAlignment)settingsStyleComboBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripTextLineAlignChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The vertical text alignment uses the same StringAlignment mapping, with
            // settingsFontComboBox as its source.
            GetStripLine().TextLineAlignment = (global::System.Drawing.StringAlignment)settingsFontComboBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onStripTextOrientationChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The index is cast to TextOrientation, so the combo items must be listed in the
            // enum's order.
            GetStripLine().TextOrientation = (global::System.Windows.Forms.DataVisualization.Charting.TextOrientation)stripTextOrientationBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendEnabledChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Turns the legend on or off from the legendEnabledCheck state.
            Legend.Enabled = legendEnabledCheck.Checked;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendStyleChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The index is cast to LegendStyle by value, so the order of the items in
            // legendStyleBox decides the style.
            Legend.LegendStyle = (global::System.Windows.Forms.DataVisualization.Charting.LegendStyle)legendStyleBox.SelectedIndex;

            RaiseChanged();

        }



        /// <summary>
        /// Reads the clicked button's Tag as an integer that packs docking and alignment: Tag / 3
        /// is the Docking value and Tag % 3 is the StringAlignment value. The sender must be a
        /// Button whose Tag holds an integer string.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendDockingClicked(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            var t = int.Parse((a as Button).Tag.ToString());



            // Docking values are Top 0, Right 1, Bottom 2 and Left 3. A Tag of 4 gives 4 / 3 = 1,
            // which is Right, and 4 % 3 = 1, which is Center. Tags 0 to 11 cover every docking and
            // alignment pair.
            Legend.Docking = (global::System.Windows.Forms.DataVisualization.Charting.Docking)(t / 3);

            Legend.Alignment = (global::System.Drawing.StringAlignment)(t % 3);



            // Called only after both Docking and Alignment are written, so the pair has changed
            // together before the buttons are updated.
            UpdateLegendPositionButtons();



            RaiseChanged();

        }



        /// <summary>
        /// Links the legend's docking to the chart area when the box is checked and unlinks it when
        /// it is not.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendDockedChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Legend.IsDockedInsideChartArea = legendDockedCheck.Checked;

            // When docked inside, DockedToChartArea gets a chart area name from the string lookup;
            // otherwise it is set to an empty string. This keeps the name consistent with
            // IsDockedInsideChartArea on every change.
            Legend.DockedToChartArea = Legend.IsDockedInsideChartArea ? StringTable.StringLookup.UxwQhqoNJ0S(67252) : "";

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBackColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Legend.BackColor = legendBackColorBox.Color;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBackSecondaryColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Legend.BackSecondaryColor = legendBackSecondaryColorBox.Color;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBackGradientChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Maps the gradient index by value, where index 0 is GradientStyle.None.
            Legend.BackGradientStyle = (global::System.Windows.Forms.DataVisualization.Charting.GradientStyle)legendBackGradientBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBackHatchChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Maps the hatch index by value, where index 0 is ChartHatchStyle.None.
            Legend.BackHatchStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle)legendBackHatchBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBorderColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;



            Legend.BorderColor = legendBorderColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBorderDashChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Uses the same ChartDashStyle index mapping as the other dash handlers.
            Legend.BorderDashStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle)legendBorderDashBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendBorderWidthChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The legend's border width comes from formatHeightUpDown, truncated from decimal to
            // int.
            Legend.BorderWidth = (int)formatHeightUpDown.Value;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendShadowColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Writes the legend shadow color. The shadow appears only with a non-zero
            // ShadowOffset.
            Legend.ShadowColor = legendShadowColorBox.Color;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendShadowOffsetChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The shadow offset comes from formatWidthUpDown, truncated to int, so 3.7 becomes 3.
            Legend.ShadowOffset = (int)formatWidthUpDown.Value;

            RaiseChanged();

        }





        /// <summary>
        /// Works like the strip line font picker: the dialog starts from Legend.Font, and only an
        /// OK result applies the font, shows it in formatTextBox and raises a change.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendFontClicked(object a, EventArgs b)

        {

            using (System.Windows.Forms.FontDialog fontDialog1 = new FontDialog())

            {

                fontDialog1.Font = Legend.Font;

                if (fontDialog1.ShowDialog() == DialogResult.OK)

                {

                    Legend.Font = fontDialog1.Font;

                    formatTextBox.Text = Converter.ToString(fontDialog1.Font);

                    RaiseChanged();

                }

            }

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onLegendForeColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Writes the legend text color from legendForeColorBox.
            Legend.ForeColor = legendForeColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleVisibleChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Shows or hides the title according to titleVisibleCheck.
            Title.Visible = titleVisibleCheck.Checked;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleTextChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Runs on each text change, so every keystroke rewrites Title.Text and raises a
            // change.
            Title.Text = titleTextBox.Text;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleTextOrientationChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // TextOrientation is taken from noteMarginComboBox.SelectedIndex, so that combo's
            // items must follow the enum order.
            Title.TextOrientation = (global::System.Windows.Forms.DataVisualization.Charting.TextOrientation)noteMarginComboBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleTextStyleChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The index is cast to TextStyle by value, so index 0 gives TextStyle.Default.
            Title.TextStyle = (global::System.Windows.Forms.DataVisualization.Charting.TextStyle)titleTextStyleBox.SelectedIndex;

            RaiseChanged();

        }



        /// <summary>
        /// Uses the same Tag scheme as the legend buttons for docking, but maps the remainder to a
        /// top-row ContentAlignment. For example, a Tag of 7 gives 7 / 3 = 2, which is Bottom, and
        /// 7 % 3 = 1, which is TopCenter.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleDockingClicked(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            var t = int.Parse((a as Button).Tag.ToString());



            Title.Docking = (global::System.Windows.Forms.DataVisualization.Charting.Docking)(t / 3);

            // For a non-negative Tag the remainder is 0, 1 or 2, so exactly one case matches. A
            // negative Tag gives a negative remainder, no case matches, and Alignment keeps its
            // earlier value.
            switch (t % 3)

            {

                case 0:

                    Title.Alignment = System.Drawing.ContentAlignment.TopLeft;

                    break;

                case 1:

                    Title.Alignment = System.Drawing.ContentAlignment.TopCenter;

                    break;

                case 2:

                    Title.Alignment = System.Drawing.ContentAlignment.TopRight;

                    break;

            }

            // Runs after both Docking and Alignment are written, so they have changed as a pair
            // before the buttons are updated.
            UpdateTitlePositionButtons();



            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleDockedChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Title.IsDockedInsideChartArea = titleDockedCheck.Checked;

            // Keeps DockedToChartArea consistent with the docking flag, as the legend handler
            // does: a chart area name from the string lookup when docked, and an empty string
            // otherwise.
            Title.DockedToChartArea = Title.IsDockedInsideChartArea ? StringTable.StringLookup.UxwQhqoNJ0S(67252) : "";

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBackColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Title.BackColor = titleBackColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBackSecondaryColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Title.BackSecondaryColor = titleBackSecondaryColorBox.Color;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBackGradientChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Maps the gradient index by value, where index 0 is GradientStyle.None.
            Title.BackGradientStyle = (global::System.Windows.Forms.DataVisualization.Charting.GradientStyle)titleBackGradientBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBackHatchChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Maps the hatch index by value, where index 0 is ChartHatchStyle.None.
            Title.BackHatchStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartHatchStyle)titleBackHatchBox.SelectedIndex;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBorderColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Title.BorderColor = titleBorderColorBox.Color;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBorderDashChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // Uses the same ChartDashStyle index mapping as the other dash handlers.
            Title.BorderDashStyle = (global::System.Windows.Forms.DataVisualization.Charting.ChartDashStyle)titleBorderDashBox.SelectedIndex;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleBorderWidthChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The title's border width comes from noteHeightUpDown, truncated from decimal to int.
            Title.BorderWidth = (int)noteHeightUpDown.Value;

            RaiseChanged();

        }



        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleShadowColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Title.ShadowColor = titleShadowColorBox.Color;

            RaiseChanged();

        }





        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleShadowOffsetChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            // The shadow offset comes from noteWidthUpDown, truncated to int.
            Title.ShadowOffset = (int)noteWidthUpDown.Value;

            RaiseChanged();

        }





        /// <summary>
        /// Same flow as the other font pickers: the dialog is seeded from Title.Font, and only on
        /// OK is the font applied, shown in noteTextBox and reported through RaiseChanged.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleFontClicked(object a, EventArgs b)

        {

            using (System.Windows.Forms.FontDialog fontDialog2 = new FontDialog())

            {

                fontDialog2.Font = Title.Font;

                if (fontDialog2.ShowDialog() == DialogResult.OK)

                {

                    Title.Font = fontDialog2.Font;

                    noteTextBox.Text = Converter.ToString(fontDialog2.Font);

                    RaiseChanged();

                }

            }

        }







        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onTitleForeColorChanged(object a, EventArgs b)

        {

            if (isUpdating)

                return;

            Title.ForeColor = titleForeColorBox.Color;

            RaiseChanged();

        }





        /// <summary>
        /// Has no isUpdating guard, so each time this event fires it copies autoSeriesForceCheck
        /// into Chart.AutoSeriesForce and raises a change.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onAutoSeriesChanged(object a, EventArgs b)

        {

            Chart.AutoSeriesForce = autoSeriesForceCheck.Checked;

            RaiseChanged();

        }



        /// <summary>
        /// Disposes the components container only on an explicit dispose, when disposing is true.
        /// base.Dispose runs in both cases, so the control's own resources are always released.
        /// </summary>
        [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)

        {

            if (disposing && (components != null))

            {

                components.Dispose();

            }

            base.Dispose(disposing);

        }

    }

}
