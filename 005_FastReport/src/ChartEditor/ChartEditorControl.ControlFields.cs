/*
 * Declares the private state of a Windows Forms user control for editing a chart: a long list of
 * child-control fields grouped by editor page, a chart object reference, a dirty flag and a shared
 * change handler, plus construction and disposal. The constructor runs InitializeComponent and
 * then PopulateControls, in that order. No field is assigned in this file, so every control field
 * stays null, and isDirty stays false, until some member of the class sets them. Dispose releases
 * the components container only when called with disposing true, then hands on to UserControl's
 * own Dispose.
 */
namespace ChartEditor
{
    using System;
    using System.Windows.Forms;
    using System.ComponentModel;
    using System.Data.OleDb;
    using FastReport;
    using FastReport.Forms;
    using FastReport.Utils;
    using FastReport.Data;
    using FastReport.Controls;
    using FastReport.Dialog;
    using FastReport.MSChart;

    partial class ChartEditorControl : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Dispose reaches this container directly, and only when it is non-null, so a control
        /// whose container was never created still disposes without a NullReferenceException. For a
        /// System.ComponentModel.Container, disposing it also disposes every component that was
        /// added to it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Outermost page host. Its PageControlPage fields (dataPage here, and generalPage through
        /// seriesPage below) are FastReport.Controls types, declared separately from the
        /// System.Windows.Forms TabControl and TabPage fields further down.
        /// </summary>
        private FastReport.Controls.PageControl pageControl;
        private FastReport.Controls.PageControlPage dataPage;
        /// <summary>
        /// Inputs for binding the chart to data: a check box and combo box for the source,
        /// FastReport DataColumnComboBox inputs for the id and name columns, and a TextBoxButton
        /// plus combo box for a connection string and a table. Like every control field here, each
        /// is null until a member of the class assigns it.
        /// </summary>
        private System.Windows.Forms.CheckBox useDataSourceCheckBox;
        private System.Windows.Forms.ComboBox dataSourceComboBox;
        private System.Windows.Forms.Label dataSourceLabel;
        private FastReport.Controls.DataColumnComboBox idColumnComboBox;
        private System.Windows.Forms.Label idColumnLabel;
        private FastReport.Controls.DataColumnComboBox nameColumnComboBox;
        private System.Windows.Forms.Label nameColumnLabel;
        private FastReport.Controls.TextBoxButton connectionStringTextBox;
        private System.Windows.Forms.Label connectionStringLabel;
        private System.Windows.Forms.Label tableNameLabel;
        private System.Windows.Forms.ComboBox tableNameComboBox;
        /// <summary>
        /// With dataPage, these give seven PageControlPage fields in all.
        /// </summary>
        private FastReport.Controls.PageControlPage generalPage;
        private FastReport.Controls.PageControlPage appearancePage;
        private FastReport.Controls.PageControlPage axisPage;
        private FastReport.Controls.PageControlPage legendPage;
        private FastReport.Controls.PageControlPage labelsPage;
        private FastReport.Controls.PageControlPage seriesPage;
        /// <summary>
        /// LabelLine fields recur throughout the class (separatorLine, styleLine, formatLine and
        /// many more below), all of the same FastReport.Controls type.
        /// </summary>
        private FastReport.Controls.LabelLine topLine;
        private FastReport.Controls.LabelLine bottomLine;
        /// <summary>
        /// Font size has two declared inputs of different types, sizeComboBox (a ComboBox) and
        /// sizeNumeric (a NumericUpDown), and they are read differently: a ComboBox exposes Text or
        /// SelectedItem, while a NumericUpDown exposes a decimal Value.
        /// </summary>
        private System.Windows.Forms.ComboBox fontComboBox;
        private System.Windows.Forms.Label fontLabel;
        private System.Windows.Forms.Label sizeLabel;
        private FastReport.Controls.LabelLine separatorLine;
        private System.Windows.Forms.ComboBox sizeComboBox;
        private FastReport.Controls.LabelLine styleLine;
        private System.Windows.Forms.NumericUpDown sizeNumeric;
        /// <summary>
        /// The first of many ColorComboBox fields. Names ending in Box and in Combo (for example
        /// borderColorBox and borderColorCombo) can both be this type, so check the declared type
        /// rather than the suffix.
        /// </summary>
        private FastReport.Controls.ColorComboBox foregroundColorBox;
        private FastReport.Controls.ColorComboBox backgroundColorBox;
        private FastReport.Controls.ColorComboBox borderColorBox;
        private System.Windows.Forms.ComboBox alignmentComboBox;
        private System.Windows.Forms.Label alignmentLabel;
        private System.Windows.Forms.ComboBox rotationComboBox;
        private System.Windows.Forms.Label rotationLabel;
        private System.Windows.Forms.Label colorLabel;
        private System.Windows.Forms.Label widthLabel;
        private System.Windows.Forms.Label heightLabel;
        private System.Windows.Forms.Label marginLabel;
        private System.Windows.Forms.Label visibilityLabel;
        private System.Windows.Forms.ComboBox visibilityComboBox;
        private System.Windows.Forms.Label zOrderLabel;
        /// <summary>
        /// One of three ListBox fields, along with seriesListBox and borderListBox. A ListBox
        /// reports SelectedIndex as -1 when nothing is selected, so any remove or move step driven
        /// by the selection has to allow for -1.
        /// </summary>
        private System.Windows.Forms.ListBox valuesListBox;
        private System.Windows.Forms.ComboBox formatComboBox;
        private FastReport.Controls.LabelLine formatLine;
        private FastReport.Controls.LabelLine valueLine;
        /// <summary>
        /// NumericUpDown fields like these hold a decimal Value. Assigning a number outside the
        /// control's Minimum and Maximum throws ArgumentOutOfRangeException rather than clamping,
        /// which holds for every NumericUpDown field in the class.
        /// </summary>
        private System.Windows.Forms.NumericUpDown marginNumeric;
        private System.Windows.Forms.NumericUpDown paddingNumeric;
        /// <summary>
        /// Colour pickers for the grid, ticks, labels and title. gridColorBox is a separate field
        /// from showGridCheckBox and gridStyleComboBox, which are declared further down.
        /// </summary>
        private FastReport.Controls.ColorComboBox gridColorBox;
        private FastReport.Controls.ColorComboBox tickColorBox;
        private FastReport.Controls.ColorComboBox labelColorBox;
        private FastReport.Controls.ColorComboBox titleColorBox;
        private System.Windows.Forms.ComboBox fontStyleComboBox;
        private System.Windows.Forms.Label fontStyleLabel;
        private System.Windows.Forms.ComboBox lineStyleComboBox;
        private System.Windows.Forms.Label lineStyleLabel;
        private System.Windows.Forms.Label lineWidthLabel;
        private System.Windows.Forms.Label paddingLabel;
        private System.Windows.Forms.Label markerLabel;
        private System.Windows.Forms.Label gridLabel;
        private System.Windows.Forms.Label tickLabel;
        private System.Windows.Forms.Label backgroundLabel;
        private System.Windows.Forms.Label titleLabel;
        /// <summary>
        /// The series selector is a ComboBox. It is separate from dataSeriesComboBox and from the
        /// seriesListBox declared later.
        /// </summary>
        private System.Windows.Forms.ComboBox seriesComboBox;
        private System.Windows.Forms.Label seriesLabel;
        private FastReport.Controls.LabelLine seriesLine;
        /// <summary>
        /// transparencyTrackBar, gapTrackBar and depthTrackBar are the only TrackBar fields. A
        /// TrackBar's Value is an int, and setting it outside Minimum and Maximum throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private System.Windows.Forms.TrackBar transparencyTrackBar;
        private FastReport.Controls.LabelLine transparencyLine;
        private System.Windows.Forms.Label transparencyLabel;
        /// <summary>
        /// Legend visibility is a CheckBox and its position is a ComboBox, each paired with a Label
        /// field.
        /// </summary>
        private System.Windows.Forms.CheckBox showLegendCheckBox;
        private System.Windows.Forms.ComboBox legendPositionComboBox;
        private System.Windows.Forms.Label legendPositionLabel;
        private System.Windows.Forms.TrackBar gapTrackBar;
        private System.Windows.Forms.TrackBar depthTrackBar;
        private System.Windows.Forms.Label gapLabel;
        private System.Windows.Forms.Label depthLabel;
        private FastReport.Controls.LabelLine depthLine;
        private System.Windows.Forms.CheckBox showGridCheckBox;
        private System.Windows.Forms.ComboBox gridStyleComboBox;
        private System.Windows.Forms.Label gridStyleLabel;
        private FastReport.Controls.LabelLine gridLine;
        /// <summary>
        /// First of four System.Windows.Forms TabControl fields, along with secondaryTabControl,
        /// previewTabControl and footerTabControl. The TabPage fields are declared near each one,
        /// but these declarations alone do not fix which control holds which page.
        /// </summary>
        private System.Windows.Forms.TabControl optionsTabControl;
        private System.Windows.Forms.TabPage gridTabPage;
        /// <summary>
        /// Four feature toggles declared as check boxes. A CheckBox's Checked is a bool, unlike its
        /// CheckState, which also has an Indeterminate value.
        /// </summary>
        private System.Windows.Forms.CheckBox enableAnimationCheckBox;
        private System.Windows.Forms.CheckBox enableTooltipCheckBox;
        private System.Windows.Forms.CheckBox enableZoomCheckBox;
        private System.Windows.Forms.CheckBox enableExportCheckBox;
        private System.Windows.Forms.TabPage axesTabPage;
        private System.Windows.Forms.TabPage labelsTabPage;
        private System.Windows.Forms.TabPage colorsTabPage;
        private FastReport.Controls.LabelLine labelsLine;
        private FastReport.Controls.LabelLine labelsSeparatorLine;
        private System.Windows.Forms.NumericUpDown labelAngleNumeric;
        private FastReport.Controls.ColorComboBox labelFontColorBox;
        private System.Windows.Forms.ComboBox labelPositionComboBox;
        private System.Windows.Forms.Label labelPositionLabel;
        private System.Windows.Forms.Label labelFormatLabel;
        private System.Windows.Forms.Label labelFontColorLabel;
        private System.Windows.Forms.TabPage advancedTabPage;
        /// <summary>
        /// A NumericUpDown's DecimalPlaces affects only how the value is displayed; Value keeps its
        /// full decimal precision.
        /// </summary>
        private System.Windows.Forms.NumericUpDown decimalsNumeric;
        private FastReport.Controls.ColorComboBox axisColorBox;
        private System.Windows.Forms.ComboBox scaleComboBox;
        private System.Windows.Forms.Label scaleLabel;
        private System.Windows.Forms.Label decimalsLabel;
        private System.Windows.Forms.Label axisColorLabel;
        private System.Windows.Forms.CheckBox reverseAxisCheckBox;
        private FastReport.Controls.LabelLine axisLine;
        private System.Windows.Forms.ComboBox axisTypeComboBox;
        private System.Windows.Forms.Label axisTypeLabel;
        /// <summary>
        /// minValueNumeric and maxValueNumeric are separate controls, declared apart, with
        /// maxValueNumeric coming after dataSeriesComboBox. Any ordering between them has to be
        /// enforced by code that reads both.
        /// </summary>
        private System.Windows.Forms.NumericUpDown minValueNumeric;
        private FastReport.Controls.ColorComboBox seriesColorBox;
        private System.Windows.Forms.ComboBox chartTypeComboBox;
        private System.Windows.Forms.Label chartTypeLabel;
        private System.Windows.Forms.Label maxValueLabel;
        private System.Windows.Forms.Label minValueLabel;
        private System.Windows.Forms.CheckBox autoScaleCheckBox;
        private FastReport.Controls.LabelLine autoScaleLine;
        private System.Windows.Forms.ComboBox dataSeriesComboBox;
        private System.Windows.Forms.Label dataSeriesLabel;
        private System.Windows.Forms.NumericUpDown maxValueNumeric;
        /// <summary>
        /// Sort order is a ComboBox. Its SelectedIndex is -1 until an item is chosen.
        /// </summary>
        private System.Windows.Forms.ComboBox sortOrderComboBox;
        private System.Windows.Forms.Label sortOrderLabel;
        private System.Windows.Forms.Label sortLabel;
        private FastReport.Controls.LabelLine sortLine;
        /// <summary>
        /// One of several add, remove and move button sets in this class (moveUpButton,
        /// headerAddButton, borderAddButton and others), each a plain Button field.
        /// </summary>
        private System.Windows.Forms.Button addValueButton;
        private System.Windows.Forms.Button removeValueButton;
        private System.Windows.Forms.ListBox seriesListBox;
        private System.Windows.Forms.ComboBox sourceComboBox;
        /// <summary>
        /// startIndexNumeric and endIndexNumeric are independent NumericUpDown controls. Their
        /// declarations do not keep the start at or below the end.
        /// </summary>
        private System.Windows.Forms.NumericUpDown startIndexNumeric;
        private System.Windows.Forms.NumericUpDown endIndexNumeric;
        /// <summary>
        /// Point styling inputs: colour and border colour pickers, a shape ComboBox, a size
        /// NumericUpDown further down and a show-points CheckBox, each with its own Label fields.
        /// </summary>
        private FastReport.Controls.ColorComboBox pointColorBox;
        private FastReport.Controls.ColorComboBox pointBorderColorBox;
        private System.Windows.Forms.Label pointColorLabel;
        private System.Windows.Forms.Label pointSizeLabel;
        private System.Windows.Forms.ComboBox pointShapeComboBox;
        private System.Windows.Forms.Label pointShapeLabel;
        private System.Windows.Forms.Label pointLabel;
        private System.Windows.Forms.Label pointAlphaLabel;
        private System.Windows.Forms.Label pointBorderLabel;
        private FastReport.Controls.ColorComboBox highlightColorBox;
        private System.Windows.Forms.Label highlightLabel;
        private System.Windows.Forms.CheckBox showPointsCheckBox;
        private System.Windows.Forms.NumericUpDown pointSizeNumeric;
        private System.Windows.Forms.Label pointCountLabel;
        /// <summary>
        /// Three ComboBox fields for interpolation, smoothing and markers. markerComboBox is a
        /// different field from the markerLabel declared earlier.
        /// </summary>
        private System.Windows.Forms.ComboBox interpolationComboBox;
        private System.Windows.Forms.ComboBox smoothingComboBox;
        private System.Windows.Forms.ComboBox markerComboBox;
        /// <summary>
        /// One of two Panel fields, the other being borderPanel.
        /// </summary>
        private System.Windows.Forms.Panel previewPanel;
        private System.Windows.Forms.TabControl secondaryTabControl;
        private System.Windows.Forms.TabPage dataTabPage;
        private System.Windows.Forms.TabPage stylesTabPage;
        private System.Windows.Forms.TabPage tooltipTabPage;
        /// <summary>
        /// Tooltip inputs. tooltipDelayNumeric yields a decimal Value, so it needs a conversion
        /// before use as an int.
        /// </summary>
        private FastReport.Controls.LabelLine tooltipLine;
        private FastReport.Controls.ColorComboBox tooltipColorBox;
        private System.Windows.Forms.ComboBox tooltipFormatComboBox;
        private System.Windows.Forms.Label tooltipFormatLabel;
        private System.Windows.Forms.NumericUpDown tooltipDelayNumeric;
        private System.Windows.Forms.Label tooltipDelayLabel;
        private System.Windows.Forms.Label tooltipTextLabel;
        /// <summary>
        /// One of six TextBoxButton fields: connection string, tooltip, footer, notes and border
        /// templates, and the border path.
        /// </summary>
        private FastReport.Controls.TextBoxButton tooltipTemplateTextBox;
        /// <summary>
        /// A plain TextBox, unlike the TextBoxButton template fields. The caption fields that
        /// follow have their own font, size, colour and alignment inputs, separate from
        /// fontComboBox and sizeComboBox above.
        /// </summary>
        private System.Windows.Forms.TextBox titleTextBox;
        private System.Windows.Forms.Label captionLabel;
        private System.Windows.Forms.Label captionTextLabel;
        private FastReport.Controls.ColorComboBox captionColorBox;
        private System.Windows.Forms.ComboBox captionAlignComboBox;
        private System.Windows.Forms.Label captionAlignLabel;
        private System.Windows.Forms.Label captionFontLabel;
        private System.Windows.Forms.ComboBox captionFontComboBox;
        private System.Windows.Forms.Label captionSizeLabel;
        private System.Windows.Forms.ComboBox captionSizeComboBox;
        private System.Windows.Forms.Label captionStyleLabel;
        /// <summary>
        /// List-reordering buttons, separate from the header and footer move buttons declared
        /// later.
        /// </summary>
        private System.Windows.Forms.Button moveUpButton;
        private System.Windows.Forms.Button moveDownButton;
        private FastReport.Controls.LabelLine moveLine;
        private System.Windows.Forms.Button resetButton;
        private System.Windows.Forms.Button applyButton;
        private FastReport.Controls.LabelLine applyLine;
        private System.Windows.Forms.Label statusLabel;
        private FastReport.Controls.LabelLine statusLine;
        /// <summary>
        /// showTitleCheckBox and titlePositionComboBox are declared far from titleTextBox and
        /// titleColorBox. dockInsideAreaCheck is a CheckBox despite its shorter Check suffix.
        /// </summary>
        private System.Windows.Forms.CheckBox showTitleCheckBox;
        private System.Windows.Forms.ComboBox titlePositionComboBox;
        private System.Windows.Forms.CheckBox dockInsideAreaCheck;
        /// <summary>
        /// Preview and export pages sit under their own TabControl.
        /// </summary>
        private System.Windows.Forms.TabControl previewTabControl;
        private System.Windows.Forms.TabPage previewTabPage;
        private System.Windows.Forms.TabPage exportTabPage;
        /// <summary>
        /// Twelve command buttons, from export through help, all plain Button fields with no
        /// handlers attached in this file.
        /// </summary>
        private System.Windows.Forms.Button exportButton;
        private System.Windows.Forms.Button printButton;
        private System.Windows.Forms.Button copyButton;
        private System.Windows.Forms.Button pasteButton;
        private System.Windows.Forms.Button cutButton;
        private System.Windows.Forms.Button undoButton;
        private System.Windows.Forms.Button redoButton;
        private System.Windows.Forms.Button saveButton;
        private System.Windows.Forms.Button loadButton;
        private System.Windows.Forms.Button refreshButton;
        private System.Windows.Forms.Button clearButton;
        private System.Windows.Forms.Button helpButton;
        private System.Windows.Forms.Label helpLabel;
        private FastReport.Controls.LabelLine helpLine;
        /// <summary>
        /// hatchStyleCombo, borderDashStyleCombo and backGradientCombo are ComboBox fields, while
        /// borderColorCombo, backColorCombo and backSecondaryColorCombo are ColorComboBox fields.
        /// Check the declared type before casting SelectedItem.
        /// </summary>
        private System.Windows.Forms.ComboBox hatchStyleCombo;
        private FastReport.Controls.LabelLine helpSeparatorLine;
        private FastReport.Controls.LabelLine footerLine;
        private System.Windows.Forms.NumericUpDown footerNumeric;
        /// <summary>
        /// borderWidthUpDown and the later borderWidthNumeric are two distinct NumericUpDown fields
        /// with near-identical names. Likewise borderColorCombo here and borderColorBox above are
        /// two distinct ColorComboBox fields.
        /// </summary>
        private System.Windows.Forms.NumericUpDown borderWidthUpDown;
        private FastReport.Controls.ColorComboBox headerColorBox;
        private FastReport.Controls.ColorComboBox borderColorCombo;
        private FastReport.Controls.ColorComboBox backColorCombo;
        private FastReport.Controls.ColorComboBox backSecondaryColorCombo;
        private System.Windows.Forms.ComboBox borderDashStyleCombo;
        private System.Windows.Forms.Label borderDashStyleLabel;
        private System.Windows.Forms.ComboBox backGradientCombo;
        private System.Windows.Forms.Label headerAlignLabel;
        private System.Windows.Forms.Label headerTextLabel;
        private System.Windows.Forms.Label footerTextLabel;
        private System.Windows.Forms.Label headerFontLabel;
        private System.Windows.Forms.Label footerFontLabel;
        private System.Windows.Forms.Label headerSizeLabel;
        private System.Windows.Forms.Label footerSizeLabel;
        private System.Windows.Forms.Label footerStyleLabel;
        private FastReport.Controls.TextBoxButton footerTemplateTextBox;
        private FastReport.Controls.ColorComboBox footerTextColorBox;
        private System.Windows.Forms.Label footerSeparatorLabel;
        private System.Windows.Forms.Label headerSeparatorLabel;
        private FastReport.Controls.LabelLine headerLine;
        /// <summary>
        /// The fourth TabControl. The header, notes, shadow and border TabPage fields are declared
        /// after it.
        /// </summary>
        private System.Windows.Forms.TabControl footerTabControl;
        private System.Windows.Forms.TabPage headerTabPage;
        private System.Windows.Forms.Label headerTemplateLabel;
        private FastReport.Controls.LabelLine headerTemplateLine;
        /// <summary>
        /// Header and footer each get add, remove, move-up and move-down buttons, and with the
        /// reset and copy buttons that follow this makes twelve Button fields.
        /// </summary>
        private System.Windows.Forms.Button headerAddButton;
        private System.Windows.Forms.Button headerRemoveButton;
        private System.Windows.Forms.Button headerMoveUpButton;
        private System.Windows.Forms.Button headerMoveDownButton;
        private System.Windows.Forms.Button footerAddButton;
        private System.Windows.Forms.Button footerRemoveButton;
        private System.Windows.Forms.Button footerMoveUpButton;
        private System.Windows.Forms.Button footerMoveDownButton;
        private System.Windows.Forms.Button resetHeaderButton;
        private System.Windows.Forms.Button resetFooterButton;
        private System.Windows.Forms.Button copyHeaderButton;
        private System.Windows.Forms.Button copyFooterButton;
        /// <summary>
        /// Header visibility is a CheckBox with its own Label.
        /// </summary>
        private System.Windows.Forms.CheckBox showHeaderCheckBox;
        private System.Windows.Forms.Label headerVisibilityLabel;
        /// <summary>
        /// Notes inputs form the largest group here: a plain TextBox for the text, a TextBoxButton
        /// for a template, five ColorComboBox fields and eight NumericUpDown fields for size,
        /// margin, offset, top, right, bottom, radius and shadow.
        /// </summary>
        private System.Windows.Forms.TabPage notesTabPage;
        private FastReport.Controls.TextBoxButton notesTemplateTextBox;
        private FastReport.Controls.ColorComboBox notesColorBox;
        private System.Windows.Forms.Label notesLabel;
        private System.Windows.Forms.Label notesFontLabel;
        private System.Windows.Forms.ComboBox notesFontComboBox;
        private FastReport.Controls.LabelLine notesLine;
        private FastReport.Controls.LabelLine notesSeparatorLine;
        private FastReport.Controls.LabelLine notesBottomLine;
        private System.Windows.Forms.NumericUpDown notesSizeNumeric;
        private System.Windows.Forms.NumericUpDown notesMarginNumeric;
        private FastReport.Controls.ColorComboBox notesBorderColorBox;
        private FastReport.Controls.ColorComboBox notesBackColorBox;
        private FastReport.Controls.ColorComboBox notesTextColorBox;
        private FastReport.Controls.ColorComboBox notesHighlightColorBox;
        private System.Windows.Forms.ComboBox notesAlignComboBox;
        private System.Windows.Forms.Label notesAlignLabel;
        private System.Windows.Forms.ComboBox notesStyleComboBox;
        private System.Windows.Forms.Label notesStyleLabel;
        private System.Windows.Forms.Label notesSizeLabel;
        private System.Windows.Forms.Label notesMarginLabel;
        private System.Windows.Forms.Label notesPaddingLabel;
        private System.Windows.Forms.Label notesBorderLabel;
        private System.Windows.Forms.Label notesBackLabel;
        private System.Windows.Forms.Label notesTextLabel;
        private System.Windows.Forms.Label notesHighlightLabel;
        private FastReport.Controls.LabelLine notesHighlightLine;
        private System.Windows.Forms.CheckBox showNotesCheckBox;
        /// <summary>
        /// Notes position, format and edge are ComboBox fields, each read through SelectedItem or
        /// Text.
        /// </summary>
        private System.Windows.Forms.ComboBox notesPositionComboBox;
        private System.Windows.Forms.Label notesPositionLabel;
        private System.Windows.Forms.ComboBox notesFormatComboBox;
        private System.Windows.Forms.Label notesFormatLabel;
        private System.Windows.Forms.TextBox notesTextBox;
        private System.Windows.Forms.NumericUpDown notesOffsetNumeric;
        private System.Windows.Forms.ComboBox notesEdgeComboBox;
        private System.Windows.Forms.Label notesEdgeLabel;
        private System.Windows.Forms.Label notesLeftLabel;
        private FastReport.Controls.LabelLine notesLeftLine;
        private System.Windows.Forms.NumericUpDown notesTopNumeric;
        private System.Windows.Forms.NumericUpDown notesRightNumeric;
        private System.Windows.Forms.NumericUpDown notesBottomNumeric;
        private System.Windows.Forms.NumericUpDown notesRadiusNumeric;
        private System.Windows.Forms.NumericUpDown notesShadowNumeric;
        /// <summary>
        /// Shadow and border TabPage fields, declared next to each other.
        /// </summary>
        private System.Windows.Forms.TabPage shadowTabPage;
        private System.Windows.Forms.TabPage borderTabPage;
        private System.Windows.Forms.NumericUpDown borderWidthNumeric;
        private System.Windows.Forms.TextBox borderTextBox;
        private System.Windows.Forms.Label borderTextLabel;
        private FastReport.Controls.TextBoxButton borderTemplateTextBox;
        private System.Windows.Forms.Label borderStyleLabel;
        private System.Windows.Forms.Label borderRadiusLabel;
        private System.Windows.Forms.Label borderShadowLabel;
        /// <summary>
        /// Border inputs include a ListBox with add and remove buttons, so the -1 SelectedIndex
        /// case applies here too.
        /// </summary>
        private FastReport.Controls.LabelLine borderLine;
        private FastReport.Controls.ColorComboBox borderShadowColorBox;
        private System.Windows.Forms.CheckBox showBorderCheckBox;
        private FastReport.Controls.TextBoxButton borderPathTextBox;
        private System.Windows.Forms.TextBox borderNameTextBox;
        private System.Windows.Forms.Label borderNameLabel;
        private FastReport.Controls.ColorComboBox borderPathColorBox;
        private System.Windows.Forms.Label borderPathLabel;
        private System.Windows.Forms.Label borderBottomLabel;
        private System.Windows.Forms.Button borderAddButton;
        private System.Windows.Forms.Button borderRemoveButton;
        private System.Windows.Forms.ListBox borderListBox;
        /// <summary>
        /// A Panel with its own set of colour, style, text, size, offset and radius inputs, all
        /// prefixed with borderPanel.
        /// </summary>
        private System.Windows.Forms.Panel borderPanel;
        private FastReport.Controls.ColorComboBox borderPanelColorBox;
        private FastReport.Controls.ColorComboBox borderPanelBackColorBox;
        private System.Windows.Forms.ComboBox borderPanelStyleComboBox;
        private System.Windows.Forms.Label borderPanelStyleLabel;
        private System.Windows.Forms.Label borderPanelSizeLabel;
        private System.Windows.Forms.Label borderPanelBackColorLabel;
        private System.Windows.Forms.TextBox borderPanelTextBox;
        private System.Windows.Forms.Label borderPanelTextLabel;
        private System.Windows.Forms.NumericUpDown borderPanelSizeNumeric;
        private System.Windows.Forms.Label borderPanelMarginLabel;
        private System.Windows.Forms.Label borderPanelPaddingLabel;
        private System.Windows.Forms.Label borderPanelOffsetLabel;
        private System.Windows.Forms.NumericUpDown borderPanelOffsetNumeric;
        private System.Windows.Forms.NumericUpDown borderPanelRadiusNumeric;
        private FastReport.Controls.LabelLine borderPanelLine;
        /// <summary>
        /// Chart object from FastReport.MSChart. The constructor does not set it, so it is null
        /// until assigned.
        /// </summary>
        private FastReport.MSChart.MSChartObject chartObject;
        /// <summary>
        /// Starts false, because bool fields default to false and neither the constructor nor
        /// Dispose touches it.
        /// </summary>
        private bool isDirty;
        /// <summary>
        /// A single delegate instance that can be attached to many controls' events. It is null
        /// until assigned, so raising it directly while null would throw; callers need a null check
        /// or ?.Invoke.
        /// </summary>
        private System.EventHandler changeHandler;

        /// <summary>
        /// Neither call is guarded, so an exception from either one propagates out of the
        /// constructor and no control is returned to the caller.
        /// </summary>
        public ChartEditorControl()
        {
            // Runs first, so anything PopulateControls reads that InitializeComponent assigns is
            // already set by then.
            InitializeComponent();
            // Runs only after InitializeComponent has returned without throwing.
            PopulateControls();
        }

        /// <summary>
        /// disposing is true when called through the public Dispose and false on the finalizer
        /// path, where other managed objects may already have been finalized.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both conditions are needed: the container is touched only on the disposing path, and
            // only if it exists.
            if (disposing && components != null)
            {
                // Releases the components held by the container.
                components.Dispose();
            }
            // Runs whether or not the container was disposed, so UserControl can release its own
            // resources, including its window handle and child controls.
            base.Dispose(disposing);
        }
    }
}
