/*
 * A designer toolbar that edits the text style of whatever text object the TextStyleController
 * reports for the current selection. Each font, alignment, color and rotation handler applies its
 * change through the controller, records the resulting value in the TextStyleSnapshot, then calls
 * Changed, which re-reads the object into the controls and marks the designer modified. Highlight
 * changes go through the controller but are not recorded in the snapshot. SelectionChanged and
 * UpdateContent re-sync the controls, ApplyLastFormatting copies the snapshot onto another text
 * object, and SaveState/RestoreState keep the font box's recent fonts in the designer
 * configuration.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FastReport;
using FastReport.Utils;
using FastReport.Design.Toolbars;
using FastReport.TypeEditors;
using FastReport.Design;
using FastReport.Table;
using FastReport.Dialog;


namespace TextFormatDesigner
{
  internal class TextFormatToolbar : ToolbarBase
  {
    #region Private Fields

    /// <summary>
    /// Applies every edit to the text object and reports whether one is available; UpdateControls
    /// calls Refresh on it before asking IsEnabled.
    /// </summary>
    private TextStyleController commands;
    /// <summary>
    /// Last formatting chosen on this toolbar, replayed by ApplyLastFormatting; it is written only
    /// by the handlers, never by UpdateControls.
    /// </summary>
    private TextStyleSnapshot state;
    public FontNameBox FontNameEditor;
    public ToolStripButton BoldButton;
    public ToolStripButton ItalicButton;
    public ToolStripButton UnderlineButton;
    public ToolStripSeparator SeparatorAfterStyle;
    public ToolStripButton AlignLeftButton;
    public ToolStripButton AlignCenterButton;
    public ToolStripButton AlignRightButton;
    public ToolStripButton AlignJustifyButton;
    public ToolStripSeparator SeparatorAfterAlign;
    public ToolStripButton AlignTopButton;
    public ToolStripButton AlignMiddleButton;
    public ToolStripButton AlignBottomButton;
    public ToolStripSeparator SeparatorAfterVertAlign;
    public ColorPickerButton TextColorButton;
    public ToolStripButton HighlightButton;
    public ToolStripButton RotationButton;
    public FontSizeBox FontSizeEditor;

    #endregion Private Fields

    #region Public Constructors

    public TextFormatToolbar(Designer designer)
      : base(designer)
    {
      this.Name = StringDecoder.Decode("VABlAHgAdABUAG8AbwBsAGIAYQByAA==");
      // The controller and snapshot are created before any control is built or wired, so no
      // handler can run without them.
      commands = new TextStyleController(Designer);
      state = new TextStyleSnapshot();
      SetState(false);
      ShowAtFirstStart = true;

      FontNameEditor = new FontNameBox();
      FontNameEditor.Font = this.Font;
      FontNameEditor.SelectedFontChanged += new EventHandler(FontNameEditor_SelectedFontChanged);

      FontSizeEditor = new FontSizeBox();
      FontSizeEditor.Font = this.Font;
      FontSizeEditor.DropDownHeight = 300;
      FontSizeEditor.FontSizeChanged += new EventHandler(FontSizeEditor_FontSizeChanged);

      BoldButton = new ToolStripButton(FastReport.Utils.Res.GetImage(20));
      BoldButton.Click += new EventHandler(BoldButton_Click);
      ItalicButton = new ToolStripButton(FastReport.Utils.Res.GetImage(21));
      ItalicButton.Click += new EventHandler(ItalicButton_Click);
      UnderlineButton = new ToolStripButton(FastReport.Utils.Res.GetImage(22));
      UnderlineButton.Click += new EventHandler(UnderlineButton_Click);
      SeparatorAfterStyle = new ToolStripSeparator();
      AlignLeftButton = new ToolStripButton(FastReport.Utils.Res.GetImage(25));
      AlignLeftButton.Click += new EventHandler(AlignLeftButton_Click);
      AlignCenterButton = new ToolStripButton(FastReport.Utils.Res.GetImage(26));
      AlignCenterButton.Click += new EventHandler(AlignCenterButton_Click);
      AlignRightButton = new ToolStripButton(FastReport.Utils.Res.GetImage(27));
      AlignRightButton.Click += new EventHandler(AlignRightButton_Click);
      AlignJustifyButton = new ToolStripButton(FastReport.Utils.Res.GetImage(28));
      AlignJustifyButton.Click += new EventHandler(AlignJustifyButton_Click);
      SeparatorAfterAlign = new ToolStripSeparator();
      AlignTopButton = new ToolStripButton(FastReport.Utils.Res.GetImage(29));
      AlignTopButton.Click += new EventHandler(AlignTopButton_Click);
      AlignMiddleButton = new ToolStripButton(FastReport.Utils.Res.GetImage(30));
      AlignMiddleButton.Click += new EventHandler(AlignMiddleButton_Click);
      AlignBottomButton = new ToolStripButton(FastReport.Utils.Res.GetImage(31));
      AlignBottomButton.Click += new EventHandler(AlignBottomButton_Click);
      SeparatorAfterVertAlign = new ToolStripSeparator();
      TextColorButton = new ColorPickerButton(23, Color.Black);
      TextColorButton.ButtonClick += new EventHandler(btnTextColor_ButtonClick);
      HighlightButton = new ToolStripButton(FastReport.Utils.Res.GetImage(24));
      HighlightButton.Click += new EventHandler(btnHighlightColor_Click);
      RotationButton = new ToolStripButton(FastReport.Utils.Res.GetImage(64));
      RotationButton.Click += new EventHandler(btnAngle_Click);

      // The order of this array is the left-to-right order of the items on the toolbar.
      Items.AddRange(new ToolStripItem[] {
        FontNameEditor, FontSizeEditor, BoldButton, ItalicButton, UnderlineButton, SeparatorAfterStyle, AlignLeftButton, AlignCenterButton, AlignRightButton, AlignJustifyButton,
        SeparatorAfterAlign, AlignTopButton, AlignMiddleButton, AlignBottomButton, SeparatorAfterVertAlign, TextColorButton, HighlightButton, RotationButton, btnAddOrRemove});
      // Must run after every button exists, since it assigns their tooltips.
      InitLocale();
    }

    #endregion Public Constructors

    #region Private Methods

    private void InitLocale()
    {
      // Tooltips and the toolbar caption are looked up in this one resource section.
      MyRes res = new MyRes(StringDecoder.Decode("RABlAHMAaQBnAG4AZQByACwAVABvAG8AbABiAGEAcgAsAFQAZQB4AHQA"));
      this.Text = res.Get("");
      BoldButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      ItalicButton.ToolTipText = res.Get(StringDecoder.Decode("SQB0AGEAbABpAGMA"));
      UnderlineButton.ToolTipText = res.Get(StringDecoder.Decode("VQBuAGQAZQByAGwAaQBuAGUA"));
      AlignLeftButton.ToolTipText = res.Get(StringDecoder.Decode("TABlAGYAdAA="));
      AlignCenterButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      AlignRightButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      AlignJustifyButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      AlignTopButton.ToolTipText = res.Get(StringDecoder.Decode("VABvAHAA"));
      AlignMiddleButton.ToolTipText = res.Get(StringDecoder.Decode("TQBpAGQAZABsAGUA"));
      AlignBottomButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      TextColorButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      HighlightButton.ToolTipText = res.Get(StringDecoder.Decode(""));
      RotationButton.ToolTipText = res.Get(StringDecoder.Decode(""));
    }

    /// <summary>
    /// Enables or disables all editing controls together from commands.IsEnabled, then either
    /// mirrors the current text object's font, style flags and alignments into them or clears the
    /// check marks. When disabled, the font name, size and color shown keep their previous values.
    /// The alignment buttons act as radio groups: exactly one horizontal and one vertical button is
    /// checked, matching the enum value.
    /// </summary>
    private void UpdateControls()
    {
      commands.Refresh();
      bool flag = commands.IsEnabled();
      FontNameEditor.Enabled = flag;
      FontSizeEditor.Enabled = flag;
      BoldButton.Enabled = flag;
      ItalicButton.Enabled = flag;
      UnderlineButton.Enabled = flag;
      AlignLeftButton.Enabled = flag;
      AlignCenterButton.Enabled = flag;
      AlignRightButton.Enabled = flag;
      AlignJustifyButton.Enabled = flag;
      AlignTopButton.Enabled = flag;
      AlignMiddleButton.Enabled = flag;
      AlignBottomButton.Enabled = flag;
      TextColorButton.Enabled = flag;
      HighlightButton.Enabled = flag;
      RotationButton.Enabled = flag;

      if (flag)
      {
        TextObject textObject = commands.GetTextObject();
        FontNameEditor.FontName = textObject.Font.Name;
        FontSizeEditor.FontSize = textObject.Font.Size;
        BoldButton.Checked = textObject.Font.Bold;
        ItalicButton.Checked = textObject.Font.Italic;
        UnderlineButton.Checked = textObject.Font.Underline;
        AlignLeftButton.Checked = textObject.HorzAlign == HorzAlign.Left;
        AlignCenterButton.Checked = textObject.HorzAlign == HorzAlign.Center;
        AlignRightButton.Checked = textObject.HorzAlign == HorzAlign.Right;
        AlignJustifyButton.Checked = textObject.HorzAlign == HorzAlign.Justify;
        AlignTopButton.Checked = textObject.VertAlign == VertAlign.Top;
        AlignMiddleButton.Checked = textObject.VertAlign == VertAlign.Center;
        AlignBottomButton.Checked = textObject.VertAlign == VertAlign.Bottom;
        // Only a solid fill has a single color to show; for any other fill the color button keeps
        // whatever color it had.
        if (textObject.TextFill is SolidFill)
        {
          TextColorButton.Color = (textObject.TextFill as SolidFill).Color;
        }
      }
      else
      {
        BoldButton.Checked = false;
        ItalicButton.Checked = false;
        UnderlineButton.Checked = false;
        AlignLeftButton.Checked = false;
        AlignCenterButton.Checked = false;
        AlignRightButton.Checked = false;
        AlignJustifyButton.Checked = false;
        AlignTopButton.Checked = false;
        AlignMiddleButton.Checked = false;
        AlignBottomButton.Checked = false;
      }
    }

    /// <summary>
    /// Shared tail of every edit: re-reading the object keeps buttons consistent with what the
    /// controller actually applied, then the designer records an undoable modification.
    /// </summary>
    private void Changed()
    {
      UpdateControls();
      Designer.SetModified(this, StringDecoder.Decode("QwBoAGEAbgBnAGUA"));
    }

    /// <summary>
    /// Focus goes back to the page workspace before the font is applied, so keyboard input returns
    /// to the design surface rather than staying in the combo box.
    /// </summary>
    private void FontNameEditor_SelectedFontChanged(object sender, EventArgs e)
    {
      (Designer.GetActiveReportTab().GetActivePage() as ActiveDesignerPage).GetWorkspace().Focus();
      commands.SetFontName(FontNameEditor.FontName);
      // The font is read back from the object instead of built here, so the snapshot holds the
      // full resulting font, including size and style.
      state.SavedFont = commands.GetTextObject().Font;
      Changed();
    }

    private void FontSizeEditor_FontSizeChanged(object sender, EventArgs e)
    {
      (Designer.GetActiveReportTab().GetActivePage() as ActiveDesignerPage).GetWorkspace().Focus();
      commands.SetFontSize(FontSizeEditor.FontSize);
      state.SavedFont = commands.GetTextObject().Font;
      Changed();
    }

    /// <summary>
    /// The check state is flipped first and the new value is passed on: an unchecked button becomes
    /// checked and calls SetFontStyle(Bold, true). The keyboard shortcut reuses this method, so it
    /// toggles the same way.
    /// </summary>
    private void BoldButton_Click(object sender, EventArgs e)
    {
      BoldButton.Checked = !BoldButton.Checked;
      commands.SetFontStyle(System.Drawing.FontStyle.Bold, BoldButton.Checked);
      state.SavedFont = commands.GetTextObject().Font;
      Changed();
    }

    private void ItalicButton_Click(object sender, EventArgs e)
    {
      ItalicButton.Checked = !ItalicButton.Checked;
      commands.SetFontStyle(System.Drawing.FontStyle.Italic, ItalicButton.Checked);
      state.SavedFont = commands.GetTextObject().Font;
      Changed();
    }

    private void UnderlineButton_Click(object sender, EventArgs e)
    {
      UnderlineButton.Checked = !UnderlineButton.Checked;
      commands.SetFontStyle(System.Drawing.FontStyle.Underline, UnderlineButton.Checked);
      state.SavedFont = commands.GetTextObject().Font;
      Changed();
    }

    private void AlignLeftButton_Click(object sender, EventArgs e)
    {
      commands.SetHorzAlign(HorzAlign.Left);
      state.HorzAlignment = HorzAlign.Left;
      Changed();
    }

    private void AlignCenterButton_Click(object sender, EventArgs e)
    {
      commands.SetHorzAlign(HorzAlign.Center);
      state.HorzAlignment = HorzAlign.Center;
      Changed();
    }

    private void AlignRightButton_Click(object sender, EventArgs e)
    {
      commands.SetHorzAlign(HorzAlign.Right);
      state.HorzAlignment = HorzAlign.Right;
      Changed();
    }

    private void AlignJustifyButton_Click(object sender, EventArgs e)
    {
      commands.SetHorzAlign(HorzAlign.Justify);
      state.HorzAlignment = HorzAlign.Justify;
      Changed();
    }

    private void AlignTopButton_Click(object sender, EventArgs e)
    {
      commands.SetVertAlign(VertAlign.Top);
      state.VertAlignment = VertAlign.Top;
      Changed();
    }

    private void AlignMiddleButton_Click(object sender, EventArgs e)
    {
      commands.SetVertAlign(VertAlign.Center);
      state.VertAlignment = VertAlign.Center;
      Changed();
    }

    private void AlignBottomButton_Click(object sender, EventArgs e)
    {
      commands.SetVertAlign(VertAlign.Bottom);
      state.VertAlignment = VertAlign.Bottom;
      Changed();
    }

    private void btnTextColor_ButtonClick(object sender, EventArgs e)
    {
      // The snapshot gets a new SolidFill of the same color, so it never shares a fill with the
      // edited object.
      commands.SetTextColor(TextColorButton.Color);
      state.TextFill = new SolidFill(TextColorButton.Color);
      Changed();
    }

    /// <summary>
    /// The dialog starts from the object's current highlight and is disposed on exit; on cancel
    /// nothing is applied and the designer is not marked modified.
    /// </summary>
    private void btnHighlightColor_Click(object sender, EventArgs e)
    {
      using (HighlightDialog dialog = new HighlightDialog(Designer.ActiveReport))
      {
        dialog.SetHighlight(commands.GetTextObject().Highlight);
        if (dialog.ShowDialog() == DialogResult.OK)
        {
          commands.SetHighlight(dialog.GetHighlight());
          Changed();
        }
      }
    }

    /// <summary>
    /// A new picker is created and subscribed on every click, shown just under the rotation
    /// button's left edge; the angle is applied only when the picker raises AngleChanged.
    /// </summary>
    private void btnAngle_Click(object sender, EventArgs e)
    {
      AnglePicker popup = new AnglePicker(Designer);
      popup.SetAngle(commands.GetTextObject().Angle);
      popup.AngleChanged += new EventHandler(this.AnglePicker_AngleChanged);
      popup.Show(this, RotationButton.Bounds.Left, RotationButton.Bounds.Bottom);
    }

    private void AnglePicker_AngleChanged(object sender, EventArgs e)
    {
      commands.SetAngle((sender as AnglePicker).GetAngle());
      state.Angle = (sender as AnglePicker).GetAngle();
      Changed();
    }
    #endregion Private Methods

    #region Public Methods

    /// <summary>
    /// Both designer notifications only need the controls re-synced to the current selection, after
    /// the base work.
    /// </summary>
    public override void SelectionChanged()
    {
      base.SelectionChanged();
      UpdateControls();
    }

    public override void UpdateContent()
    {
      base.UpdateContent();
      UpdateControls();
    }

    /// <summary>
    /// The recent-font list is stored on the configuration item named after this toolbar, inside
    /// the designer's section; RestoreState reads the same item back.
    /// </summary>
    public override void SaveState()
    {
      base.SaveState();
      var toolbarsItem = Config.Root.FindItem(StringDecoder.Decode("RABlAHMAaQBnAG4AZQByAA==")) as XmlItem;
      var main = toolbarsItem.FindItem(this.Name);
      main.SetProp(StringDecoder.Decode(""), FontNameEditor.RecentFonts);
    }

    public override void RestoreState()
    {
      base.RestoreState();
      var toolbarsItem = Config.Root.FindItem(StringDecoder.Decode("RABlAHMAaQBnAG4AZQByAA==")) as XmlItem;
      var main = toolbarsItem.FindItem(this.Name);
      FontNameEditor.RecentFonts = main.GetProp(StringDecoder.Decode(""));
    }

    public override void ShowAtDefaultPosition()
    {
      Designer.TopPanel.Join(this, 1);
    }

    /// <summary>
    /// The exact comparison matches Ctrl alone, so Ctrl+Shift+B is ignored; each shortcut behaves
    /// like clicking the button, including the toggle.
    /// </summary>
    public override void HandleKey(KeyEventArgs e)
    {
      base.HandleKey(e);

      if (e.Modifiers == Keys.Control)
      {
        if (e.KeyCode == Keys.B)
          BoldButton_Click(this, EventArgs.Empty);
        
        if (e.KeyCode == Keys.I)
          ItalicButton_Click(this, EventArgs.Empty);
        
        if (e.KeyCode == Keys.U)
          UnderlineButton_Click(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// A non-text object becomes null through the cast, and ApplyTo then does nothing.
    /// </summary>
    public override void ApplyLastFormatting(Base obj)
    {
      state.ApplyTo(obj as TextObject);
    }

    #endregion Public Methods

    #region Private Classes

    /// <summary>
    /// Plain holder of the last formatting. Before any edit it holds a black solid fill, angle 0
    /// and the enum defaults for both alignments, and ApplyTo still writes these.
    /// </summary>
    private class TextStyleSnapshot
    {
      public System.Drawing.Font SavedFont;
      public HorzAlign HorzAlignment;
      public VertAlign VertAlignment;
      public FillBase TextFill;
      public int Angle;

      public TextStyleSnapshot()
      {
        TextFill = new SolidFill(Color.Black);
      }

      public void ApplyTo(TextObject c)
      {
        if (c != null)
        {
          // Without a font ever chosen, the target keeps its own font, while alignment, fill and
          // angle are always overwritten.
          if (SavedFont != null)
            c.Font = SavedFont;
          c.HorzAlign = HorzAlignment;
          c.VertAlign = VertAlignment;
          // Cloning gives each target its own fill instance.
          c.TextFill = TextFill.Clone();
          c.Angle = Angle;
        }
      }
    }

    #endregion Private Classes
  }
}
