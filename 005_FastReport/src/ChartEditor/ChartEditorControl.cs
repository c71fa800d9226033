/*
 * A Windows Forms user control that holds the editors for the chart inside an MSChartObject,
 * organised into pages, tab pages, combo boxes and lists. Assigning the Chart property stores the
 * object and then calls LoadChartProperties. The private accessors find the chart element the user
 * has picked by following a chain of selections: a chart area by name from chartAreaBox, an axis
 * by index within that area, and then a grid, tick mark, strip line or custom label from that
 * axis. Each link in the chain relies on the one before it, so the selector controls have to stay
 * in step with the chart's collections. Legend and Title always use the first item of their
 * collection, or null when the collection is empty.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using FastReport;
using FastReport.MSChart;
using FastReport.Controls;

namespace ChartEditor
{
    internal partial class ChartEditorControl : UserControl
    {
        /// <summary>
        /// Subscribers receive this event with the standard EventHandler signature.
        /// </summary>
        public event EventHandler SettingsChanged;
		/// <summary>
		/// The report object whose chart is being edited. Every chart accessor below reads it
		/// through GetChart, so it must be set before any of them runs.
		/// </summary>
		private MSChartObject chartObject;
		private bool isUpdating;
		private IContainer components;
		/// <summary>
		/// Hosts the top-level pages. Its ActivePageIndex is the value that GetActivePageIndex and
		/// SetActivePageIndex read and write.
		/// </summary>
		private PageControl mainPageControl;
		private PageControlPage generalPage;
		private CheckBox alignXValuesCheck;
		private ComboBox autoSeriesSortOrderBox;
		private Label seriesLabel;
		private DataColumnComboBox autoSeriesColorBox;
		private Label valueColumnLabel;
		private DataColumnComboBox labelColumnBox;
		private Label labelColumnLabel;
		private TextBoxButton filterBox;
		private Label titleLabel;
		private Label captionLabel;
		private ComboBox dataSourceComboBox;
		private PageControlPage dataPage;
		private PageControlPage seriesPage;
		private PageControlPage axesPage;
		private PageControlPage axesPage2;
		private PageControlPage legendPage;
		private PageControlPage titlePage;
		private LabelLine seriesSeparator;
		private LabelLine dataSeparator;
		private ComboBox fillStyleBox;
		private Label fillStyleLabel;
		private Label borderLabel;
		private LabelLine borderSeparator;
		private ComboBox backHatchStyleBox;
		private LabelLine styleSeparator;
		private NumericUpDown borderWidthUpDown;
		private ColorComboBox borderColorBox;
		private ColorComboBox backColorBox;
		private ColorComboBox backSecondaryColorBox;
		private ComboBox borderlineDashStyleBox;
		private Label shadowStyleLabel;
		private ComboBox backGradientStyleBox;
		private Label legendPositionLabel;
		private Label legendFontLabel;
		private Label legendColorLabel;
		private Label legendBorderLabel;
		private Label legendSizeLabel;
		private Label legendMarginLabel;
		private ComboBox borderSkinStyleBox;
		private Label legendDockLabel;
		private ListBox seriesListBox;
		private ComboBox areaBackHatchBox;
		private LabelLine legendSeparator;
		private LabelLine titleSeparator;
		private NumericUpDown areaShadowOffsetInput;
		private NumericUpDown areaBorderWidthInput;
		private ColorComboBox areaShadowColorBox;
		private ColorComboBox areaBorderColorBox;
		private ColorComboBox areaBackColorBox;
		private ColorComboBox areaBackSecondaryColorBox;
		private ComboBox areaBorderDashBox;
		private Label gridStyleLabel;
		private ComboBox areaBackGradientBox;
		private Label gridWidthLabel;
		private Label gridColorLabel;
		private Label gridIntervalLabel;
		private Label gridOffsetLabel;
		private Label tickLabel;
		private Label tickMarkLabel;
		private Label tickSizeLabel;
		private Label axisLabelLabel;
		/// <summary>
		/// GetSelectedChartArea compares this box's selected item text with chart area names, so
		/// the items must be those names.
		/// </summary>
		private ComboBox chartAreaBox;
		private Label chartAreaLabel;
		private LabelLine chartAreaSeparator;
		private TrackBar area3DInclinationTrack;
		private LabelLine transparencySeparator;
		private Label lightStyleLabel;
		private CheckBox area3DEnableCheck;
		private ComboBox area3DLightStyleBox;
		private Label intervalLabel;
		private TrackBar area3DPerspectiveTrack;
		private TrackBar area3DRotationTrack;
		private Label offsetLabel;
		private Label sizeLabel;
		private LabelLine sizeSeparator;
		private CheckBox area3DClusteredCheck;
		/// <summary>
		/// The Axis property uses this box's SelectedIndex as a direct position in the selected
		/// area's Axes array, so the items must follow that array's order.
		/// </summary>
		private ComboBox axisComboBox;
		private Label axisLabel;
		private LabelLine axisSeparator;
		private TabControl axisTabControl;
		private TabPage gridTabPage;
		private CheckBox axisReversedCheck;
		private CheckBox axisLogarithmicCheck;
		private CheckBox axisMarginCheck;
		private CheckBox axisEnabledCheck;
		private TabPage majorTickTabPage;
		private TabPage minorTickTabPage;
		private TabPage stripLineTabPage;
		private LabelLine stripLineSeparator;
		private LabelLine customLabelSeparator;
		private NumericUpDown axisLineWidthInput;
		private ColorComboBox axisLineColorBox;
		private ComboBox axisLineDashBox;
		private Label stripLineLabel;
		private Label stripLineWidthLabel;
		private Label stripLineColorLabel;
		private TabPage customLabelTabPage;
		private NumericUpDown customLabelPositionUpDown;
		private ColorComboBox customLabelColorBox;
		private ComboBox customLabelComboBox;
		private Label customLabelTextLabel;
		private Label customLabelPositionLabel;
		private Label customLabelColorLabel;
		private CheckBox customLabelVisibleCheckBox;
		private LabelLine customLabelLineSeparator;
		/// <summary>
		/// The Grid property reads this box's SelectedIndex: 0 picks the major grid, and any other
		/// value, including -1, picks the minor grid.
		/// </summary>
		private ComboBox customLabelSelectorBox;
		private Label gridTypeLabel;
		private NumericUpDown gridWidthUpDown;
		private ColorComboBox gridLineColorComboBox;
		private ComboBox tickDashStyleBox;
		private Label tickMarkSizeLabel;
		private Label tickMarkLengthLabel;
		private Label tickMarkEnabledLabel;
		private CheckBox tickEnabledBox;
		private LabelLine tickMarkSeparator;
		/// <summary>
		/// GetTickMark reads this box's SelectedIndex: 0 picks the major tick mark, and any other
		/// value picks the minor one.
		/// </summary>
		private ComboBox stripLineSelectorBox;
		private Label tickMarkIntervalLabel;
		private NumericUpDown tickMarkIntervalUpDown;
		private ComboBox labelFormatComboBox;
		private Label labelFormatLabel;
		private Label labelOffsetLabel;
		private LabelLine labelSeparator;
		private Button addButton;
		private Button removeButton;
		/// <summary>
		/// GetStripLine treats this list's selected index as a position in the current axis's
		/// StripLines, so the list must keep that collection's order.
		/// </summary>
		private ListBox stripLineList;
		private ComboBox stripBackHatchBox;
		private NumericUpDown stripLineOffsetUpDown;
		private NumericUpDown stripIntervalOffsetBox;
		private ColorComboBox stripBackColorBox;
		private ColorComboBox stripBackSecondaryColorBox;
		private Label stripLineBorderLabel;
		private Label stripLineBackLabel;
		private ComboBox stripBackGradientBox;
		private Label stripLineTextLabel;
		private Label stripLineOffsetLabel;
		private Label stripLineIntervalLabel;
		private Label stripLineAlignLabel;
		private ColorComboBox axisInterlacedColorBox;
		private Label stripLineTextColorLabel;
		private CheckBox axisInterlacedCheck;
		private NumericUpDown stripIntervalBox;
		private Label stripLineVisibleLabel;
		private ComboBox stripIntervalTypeBox;
		private ComboBox stripWidthTypeBox;
		private ComboBox stripIntervalOffsetTypeBox;
		private Panel settingsPanel;
		private TabControl settingsTabControl;
		private TabPage stripLinesTabPage;
		private TabPage generalTabPage;
		private TabPage settingsTabPage;
		private LabelLine settingsSeparator;
		private ColorComboBox stripBorderColorBox;
		private ComboBox stripBorderDashBox;
		private Label settingsLabel;
		private NumericUpDown settingsSizeUpDown;
		private Label settingsSizeLabel;
		private Label settingsTextLabel;
		private TextBoxButton settingsPathTextBox;
		private TextBox stripTextBox;
		private Label settingsNameLabel;
		private Label settingsFontLabel;
		private ColorComboBox stripForeColorBox;
		private ComboBox settingsFontComboBox;
		private Label settingsFontSizeLabel;
		private Label settingsStyleLabel;
		private ComboBox settingsStyleComboBox;
		private Label settingsAlignLabel;
		private ComboBox stripTextOrientationBox;
		private Label textOrientationLabel;
		private Button settingsOkButton;
		private Button settingsCancelButton;
		private LabelLine settingsButtonSeparator;
		private Button moveUpButton;
		private Button customLabelEditButton;
		private LabelLine toolbarSeparator;
		private Label toolbarLabel;
		private LabelLine toolbarLineSeparator;
		private CheckBox legendEnabledCheck;
		private ComboBox legendDockBox;
		private CheckBox legendDockedCheck;
		private TabControl toolbarTabControl;
		private TabPage toolbarTabPage;
		private TabPage formatTabPage;
		private Button boldButton;
		private Button italicButton;
		private Button underlineButton;
		private Button alignLeftButton;
		private Button alignCenterButton;
		private Button alignRightButton;
		private Button colorButton;
		private Button fontButton;
		private Button legendPositionButton3;
		private Button legendPositionButton7;
		private Button legendPositionButton2;
		private Button legendPositionButton1;
		private Label formatLabel;
		private LabelLine formatSeparator;
		private ComboBox legendBackHatchBox;
		private LabelLine formatLineSeparator;
		private LabelLine formatBottomSeparator;
		private NumericUpDown formatWidthUpDown;
		private NumericUpDown formatHeightUpDown;
		private ColorComboBox legendShadowColorBox;
		private ColorComboBox legendBorderColorBox;
		private ColorComboBox legendBackColorBox;
		private ColorComboBox legendBackSecondaryColorBox;
		private ComboBox legendBorderDashBox;
		private Label formatFontLabel;
		private ComboBox legendBackGradientBox;
		private Label formatSizeLabel;
		private Label formatAlignLabel;
		private Label formatBorderLabel;
		private Label formatBackLabel;
		private Label formatTextLabel;
		private Label formatColorLabel;
		private Label formatStyleLabel;
		private Label formatWidthLabel;
		private TextBoxButton formatTextBox;
		private ColorComboBox legendForeColorBox;
		private Label formatHighlightLabel;
		private Label formatDecimalLabel;
		private LabelLine formatDecimalSeparator;
		private TabControl detailTabControl;
		private TabPage detailTabPage;
		private Label detailLabel;
		private LabelLine detailSeparator;
		private Button detailAddButton;
		private Button detailRemoveButton;
		private Button detailUpButton;
		private Button detailDownButton;
		private Button detailEditButton;
		private Button detailCopyButton;
		private Button detailPasteButton;
		private Button detailClearButton;
		private Button detailSelectButton;
		private Button detailApplyButton;
		private Button detailResetButton;
		private Button detailCloseButton;
		private CheckBox titleDockedCheck;
		private Label detailFontLabel;
		private TabPage noteTabPage;
		private TextBoxButton noteTextBox;
		private ColorComboBox titleForeColorBox;
		private Label noteColorLabel;
		private Label noteFontLabel;
		private ComboBox titleBackHatchBox;
		private LabelLine noteSeparator;
		private LabelLine noteBottomSeparator;
		private LabelLine noteLineSeparator;
		private NumericUpDown noteWidthUpDown;
		private NumericUpDown noteHeightUpDown;
		private ColorComboBox titleShadowColorBox;
		private ColorComboBox titleBorderColorBox;
		private ColorComboBox titleBackColorBox;
		private ColorComboBox titleBackSecondaryColorBox;
		private ComboBox titleBorderDashBox;
		private Label noteAlignLabel;
		private ComboBox titleBackGradientBox;
		private Label noteStyleLabel;
		private Label noteSizeLabel;
		private Label noteBorderLabel;
		private Label noteBackLabel;
		private Label noteTextLabel;
		private Label noteHighlightLabel;
		private Label noteWidthLabel;
		private Label noteHeightLabel;
		private LabelLine noteTextSeparator;
		private CheckBox titleVisibleCheck;
		private ComboBox titleTextStyleBox;
		private Label noteDockLabel;
		private ComboBox noteMarginComboBox;
		private Label noteMarginLabel;
		private TextBox titleTextBox;
		private NumericUpDown axisIntervalInput;
		private ComboBox axisIntervalTypeBox;
		private Label noteLineLabel;
		private Label noteGapLabel;
		private LabelLine noteGapSeparator;
		private NumericUpDown area3DPointDepthInput;
		private NumericUpDown area3DPerspectiveInput;
		private NumericUpDown area3DRotationInput;
		private NumericUpDown area3DInclinationInput;
		private NumericUpDown area3DWallWidthInput;
		private TabPage pageTabPage;
		private TabPage pageSettingsTabPage;
		private NumericUpDown axisLabelAngleInput;
		private TextBox axisLabelFormatBox;
		private Label pageNameLabel;
		private TextBoxButton axisLabelFontBox;
		private Label pagePathLabel;
		private Label pageSizeLabel;
		private Label pageMarginLabel;
		private LabelLine pageSeparator;
		private ColorComboBox axisLabelForeColorBox;
		private CheckBox axisLabelEnabledCheck;
		private TextBoxButton axisTitleFontBox;
		private TextBox axisTitleBox;
		private Label pageTextLabel;
		private ColorComboBox axisTitleForeColorBox;
		private Label pageTextColorLabel;
		private Label pageBackLabel;
		private Button pageAddButton;
		private Button pageRemoveButton;
		/// <summary>
		/// The CustomLabel property treats this list's selected index as a position in the current
		/// axis's CustomLabels, so the list must keep that collection's order.
		/// </summary>
		private ListBox customLabelList;
		private Panel customLabelPanel;
		private ColorComboBox customLabelForeColorBox;
		private ColorComboBox customLabelMarkColorBox;
		private ComboBox customLabelMarkBox;
		private Label lowerLabel;
		private Label lowerSizeLabel;
		private Label lowerColorLabel;
		private TextBox customLabelTextBox;
		private Label lowerTextLabel;
		private NumericUpDown customLabelFromInput;
		private Label lowerWidthLabel;
		private Label lowerAlignLabel;
		private Label lowerOffsetLabel;
		private NumericUpDown customLabelRowInput;
		private NumericUpDown customLabelToInput;
		private LabelLine lowerSeparator;
		private CheckBox lowerVisibleCheck;

        /// <summary>
        /// This is the entry point for editing: the setter stores the object and then calls
        /// LoadChartProperties.
        /// </summary>
        public MSChartObject Chart
		{
			get
			{
				return chartObject;
			}
			set
			{
				// The field is assigned before the load call, so any read of chartObject or
				// GetChart during LoadChartProperties sees the new object.
				chartObject = value;
				LoadChartProperties();
			}
		}

        /// <summary>
        /// Returns the zero-based index of the page currently shown in mainPageControl.
        /// </summary>
        public int GetActivePageIndex()
		{
			return mainPageControl.ActivePageIndex;
		}
        
        /// <summary>
        /// Switches mainPageControl to the page at the given index.
        /// </summary>
        public void SetActivePageIndex(int index)
		{
			mainPageControl.ActivePageIndex = index;
		}
        
        /// <summary>
        /// Returns the Chart held by chartObject. This throws NullReferenceException if the Chart
        /// property has not been assigned.
        /// </summary>
        private Chart GetChart()
		{
			return chartObject.Chart;
		}

		/// <summary>
		/// Returns the report that owns the edited object, read through chartObject, so it needs
		/// the same precondition as GetChart.
		/// </summary>
		private Report Report
		{
			get
			{
				return chartObject.Report;
			}
		}
        
        /// <summary>
        /// Looks up the area whose name equals the text of chartAreaBox's selected item. An item
        /// must be selected, because a null SelectedItem throws on ToString. FindByName returns
        /// null when no area has that name, and Axis would then throw when it indexes the result.
        /// </summary>
        private ChartArea GetSelectedChartArea()
		{
			return GetChart().ChartAreas.FindByName(chartAreaBox.SelectedItem.ToString());
		}
        
        /// <summary>
        /// Returns null only when axisComboBox has no items. Otherwise it indexes the selected
        /// area's Axes array with the box's SelectedIndex, which must not be -1. For example,
        /// selecting the second item (index 1) gives Axes[1], the primary Y axis in the Axes
        /// array's X, Y, X2, Y2 order.
        /// </summary>
        private Axis Axis
		{
			get
			{
				return axisComboBox.Items.Count == 0 ? null : GetSelectedChartArea().Axes[axisComboBox.SelectedIndex];
			}
		}

		/// <summary>
		/// Chooses between the current axis's major and minor grid. It dereferences Axis directly,
		/// so it must only be read when axisComboBox has items.
		/// </summary>
		private Grid Grid
		{
			get
			{
				// Index 0 maps to MajorGrid. Every other index, including -1 when nothing is
				// selected, falls through to MinorGrid.
				if (customLabelSelectorBox.SelectedIndex == 0) return Axis.MajorGrid; else return Axis.MinorGrid;
			}
		}
        
        /// <summary>
        /// Chooses between the current axis's major and minor tick mark. It needs a non-null Axis,
        /// just as Grid does.
        /// </summary>
        private TickMark GetTickMark()
		{
			// Index 0 gives MajorTickMark. Any other index, including -1, gives MinorTickMark.
			if (stripLineSelectorBox.SelectedIndex == 0) return Axis.MajorTickMark; else return Axis.MinorTickMark;
		}
        
        /// <summary>
        /// Returns the strip line at the list's selected position on the current axis, or null when
        /// nothing is selected. Callers must handle null before they edit it.
        /// </summary>
        private StripLine GetStripLine()
		{
			// The -1 check is needed because StripLines[-1] would throw. When an item is selected,
			// Axis must be non-null and the index must still exist in the collection.
			if (stripLineList.SelectedIndex != -1)
				return Axis.StripLines[stripLineList.SelectedIndex];
			else
				return null;
		}

		/// <summary>
		/// Returns the custom label at the selected position in customLabelList on the current
		/// axis, or null when nothing is selected. It works the same way as GetStripLine.
		/// </summary>
		private CustomLabel CustomLabel
		{
			get
			{
				// The -1 guard prevents an out-of-range index when nothing is selected. For
				// example, with the third entry selected it returns Axis.CustomLabels[2].
				if (customLabelList.SelectedIndex != -1)
					return Axis.CustomLabels[customLabelList.SelectedIndex];
				else
					return null;
			}
		}

		/// <summary>
		/// Only the first legend is edited. When the chart has no legends this returns null, so
		/// callers must check for null before they set legend properties.
		/// </summary>
		private Legend Legend
		{
			get
			{
				// Checking Count first avoids indexing an empty collection. Any legends after
				// index 0 are never reached through this property.
				return GetChart().Legends.Count > 0 ? GetChart().Legends[0] : null;
			}
		}

		/// <summary>
		/// Only the first title is edited. When the chart has no titles this returns null, in the
		/// same way as Legend.
		/// </summary>
		private Title Title
		{
			get
			{
				// Checking Count first avoids indexing an empty collection. Any titles after index
				// 0 are never reached through this property.
				return GetChart().Titles.Count > 0 ? GetChart().Titles[0] : null;
			}
		}
    }
}
