/*
 * Hosts an AvalonEdit WPF text editor in the designer's code page and maps the base editor's
 * properties and commands onto it, adding C# recoloring, text search and reflection-based code
 * completion. Typed text arrives through the TextEntering and TextEntered handlers, and Ctrl+Space
 * arrives through a routed command. ShowCompletion reads the dotted expression before the caret
 * and passes it in a CompletionEventArgs to DoCodeCompletion. DoCodeCompletion resolves that
 * expression against the current report by reflection and fills the popup with CompletionData
 * items. The report must be supplied through UpdateInternals before completion runs, and the open
 * popup is kept in a field so that typed punctuation can commit the selected item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.ComponentModel;
using System.Windows;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Highlighting;
using FolingStrategies = ICSharpCode.AvalonEdit.Folding;
using WinForm = System.Windows.Forms;
using WinPoint = System.Drawing.Point;
using Windows = System.Windows;
using System.Windows.Controls;
using FastReport.Utils;
using System.Windows.Input;
using System.Reflection;
using System.Windows.Media;
using FastReport.Editor.Syntax.Parsers.ReflectionRepository;

namespace FastReport.Design.PageDesigners.Code
{
  // Provides an editor for code.
  internal class AvalonSyntaxEditor : SyntaxEditorBase
  {
    /// <summary>
    /// The hosted WPF editor; every text, selection, undo and option member of this class forwards
    /// to it.
    /// </summary>
    private readonly ICSharpCode.AvalonEdit.TextEditor editor;
    private readonly FoldingManager foldingManager;
    /// <summary>
    /// The popup currently open, or null after it closes; TextEntering uses it to commit the
    /// selection when punctuation is typed.
    /// </summary>
    private CompletionWindow completionWindow;
    /// <summary>
    /// Set by UpdateInternals; DoCodeCompletion reads it without a null check, so it must be set
    /// before completion is allowed.
    /// </summary>
    private Report report;
    private SyntaxType syntaxType;

    /// <summary>
    /// Pairs a name offered at the top level of completion with the type used for its label and
    /// icon lookup.
    /// </summary>
    private class NamedItem
    {
      public string Name { get; }
      public Type Type { get; }

      public NamedItem(string name, Type type)
      {
        this.Name = name;
        this.Type = type;
      }
    }

    /// <summary>
    /// Fills e.CompletionData from the dotted text before the caret. When no segments remain, it
    /// lists named report objects plus Report and Engine. Otherwise it resolves the first segment
    /// to a type, walks each later segment as a property, and then lists that type's enum values or
    /// members.
    /// </summary>
    private void DoCodeCompletion(CompletionEventArgs e)
    {
      // Split always yields at least one element, so for dot and equals actions parts is never
      // empty. Example: Ctrl+Space after "Text1.Fo" gives parts ["Text1"] and incompleteText "Fo".
      List<string> parts = e.Text.Split('.').ToList();
      string incompleteText = "";
      if (e.Action == CompletionAction.CtrlSpacePressed && parts.Count > 0 )
      {
        incompleteText = parts[parts.Count - 1];
        parts.RemoveAt(parts.Count - 1);
      }
      if (parts.Count == 0)
      {
        List<NamedItem> named = new();
        foreach (Base b in report.AllObjects)
        {
          if (!string.IsNullOrEmpty(b.Name))
            named.Add(new NamedItem(b.Name, b.GetType()));
        }
        named.Add(new NamedItem("Report", typeof(Report)));
        named.Add(new NamedItem("Engine", typeof(FastReport.Engine.ReportEngine)));
        // Names are sorted with culture comparison. The filter below keeps any name that contains
        // the typed text anywhere, ignoring case, so "ext" keeps Text1 and an empty text keeps
        // all.
        named.Sort((x, y) => x.Name.CompareTo(y.Name));
        foreach (NamedItem n in named)
        {
          if (n.Name.IndexOf(incompleteText, StringComparison.InvariantCultureIgnoreCase) != -1)
          {
            // The description label is the type name followed by the object name; an icon is found
            // only for types registered as report objects.
            string nm = n.Type.Name + " " + n.Name;
            System.Drawing.Image img = null;
            ObjectInfo ri = RegisteredObjects.FindObject(n.Type);
            if (ri != null)
              img = UIUtils.GetImage(report.Designer, ri.ImageIndex);
            e.CompletionData.Add(new CompletionData(n.Name, nm, img));
          }
        }
      }
      else
      {
        Type t = null;
        // A named report object takes precedence over the fixed names Color, Report and Engine.
        var o = report.FindObject(parts[0]);
        if (o != null)
          t = o.GetType();
        else
        {
          // try to find global property, for example: Color.red
          if (parts[0] == "Color") t = typeof(System.Drawing.Color);
          else if (parts[0] == "Report") t = typeof(Report);
          else if (parts[0] == "Engine") t = typeof(FastReport.Engine.ReportEngine);
        }

        if (t != null)
        {
          // Each later segment must be a public property of the current type, and the first miss
          // clears t so nothing is listed. Example: Text1.Font.Size resolves Text1's type, then
          // the Font property type, then the Size property type.
          for (int i = 1; i < parts.Count; i++)
          {
            PropertyInfo prop = null;
            try
            {
              prop = t.GetProperty(parts[i]);
            }
            catch
            {
              // GetProperty throws AmbiguousMatchException when more than one property has the
              // name, as with a property hidden by new; the first exact match is used in that
              // case.
              prop = t.GetProperties().Where(x => x.Name == parts[i]).FirstOrDefault();
            }
            if (prop != null)
              t = prop.PropertyType;
            else
            {
              t = null;
              break;
            }
          }
        }

        if (t != null)
        {
          // After "Name = " only enum types produce items, each inserted as Type.Value; any other
          // type gives an empty list and no popup.
          if (e.Action == CompletionAction.EqualEntered)
          {
            if (t.IsEnum)
            {
              string[] names = Enum.GetNames(t);
              foreach (string s in names)
              {
                System.Reflection.FieldInfo fi = t.GetField(s);
                e.CompletionData.Add(new CompletionData(t.Name + "." + s, DescriptionHelper.GetDescription(fi), null));
              }
            }
          }
          else
          {
            // Public static and instance members, sorted by name. Only properties and ordinary
            // methods are listed; fields, events and other kinds reach the continue below.
            List<MemberInfo> members = t.GetMembers(BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance).ToList();
            members.Sort((x, y) => x.Name.CompareTo(y.Name));
            foreach (var m in members)
            {
              // After a dot incompleteText is empty, so every member passes.
              if (string.IsNullOrEmpty(incompleteText) || m.Name.IndexOf(incompleteText, StringComparison.InvariantCultureIgnoreCase) != -1)
              {
                string desc = "";
                System.Drawing.Image img = null;
                if (m.MemberType == MemberTypes.Property)
                {
                  System.Reflection.PropertyInfo pi = m as PropertyInfo;
                  img = UIUtils.GetImage(report.Designer, 78);
                  desc = report.CodeHelper.GetPropertySignature(pi, true);
                  desc = desc + "<br/>" + DescriptionHelper.GetDescription(m);
                }
                else if (m.MemberType == MemberTypes.Method)
                {
                  System.Reflection.MethodInfo mi = m as MethodInfo;
                  // Skips special-name methods such as property get and set accessors, which the
                  // property entries already cover.
                  if (mi.IsSpecialName)
                    continue;

                  img = UIUtils.GetImage(report.Designer, 199);
                  desc = report.CodeHelper.GetMethodSignature(mi, true);
                  desc = desc + "<br/>" + DescriptionHelper.GetDescription(mi);
                  desc += "<br/>";
                  foreach (ParameterInfo pi in mi.GetParameters())
                  {
                    if (pi.Name == "thisReport") 
                      continue;
                    string pdesc = DescriptionHelper.GetDescription(pi);
                    // Turns the bold "<b>name</b>:" prefix into italics and escapes any other &, <
                    // and > for the HTML description. Example: "<b>x</b>: a<b" becomes "<i>x</i>
                    // a&lt;b".
                    pdesc = pdesc.Replace("<b>", "{i}").Replace("</b>:", "{/i}").Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("{i}", "<i>").Replace("{/i}", "</i>");
                    desc = desc + "<br/>" + pdesc + "<br/>";
                  }
                  // Tabs in the signature or descriptions become line breaks.
                  desc = desc.Replace("\t", "<br/>");
                }
                else
                  continue;

                // Drops one trailing "<br/>" (5 characters) left by the parameter loop.
                if (desc.EndsWith("<br/>")) desc = desc.Substring(0, desc.Length - 5);
                e.CompletionData.Add(new CompletionData(m.Name, desc, img));
              }
            }
          }
        }
      }
    }

    #region Public Properties

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool FirstSearch { get; set; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string Text { get => editor.Text;  set => editor.Text = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override string SelectedText { get => editor.SelectedText; set => editor.SelectedText = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool Modified { get => editor.IsModified; set => editor.IsModified = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool ShowLineNumbers { get => editor.ShowLineNumbers; set => editor.ShowLineNumbers = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool EnableVirtualSpace { get => editor.Options.EnableVirtualSpace; set => editor.Options.EnableVirtualSpace = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool ConvertTabsToSpaces { get => editor.Options.ConvertTabsToSpaces; set => editor.Options.ConvertTabsToSpaces = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override int IndentationSize { get => editor.Options.IndentationSize; set => editor.Options.IndentationSize = value; }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override SyntaxType SyntaxType
    {
      get => syntaxType;
      set
      {
        // Only C# also gets the custom palette; VB and XML keep their definitions' colors.
        syntaxType = value;
        switch (value)
        {
          case SyntaxType.None:
            editor.SyntaxHighlighting = null;
            break;

          case SyntaxType.Cs:
            editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("C#");
            UpdateCSSyntaxColors();
            break;

          case SyntaxType.Vb:
            editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("VB");
            break;

          case SyntaxType.Xml:
            editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinition("XML");
            break;
        }
      }
    }

    /// <inheritdoc/>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public override bool AllowCodeCompletion
    {
      // Checked by ShowCompletion and TextEntering; when false, typing and Ctrl+Space never open
      // or commit a popup.
      get;
      set;
    }

    /// <summary>
    /// Recolors the current C# definition in place. Punctuation, numbers and interpolation become
    /// black, comments green, strings brown, chars red, preprocessor dark gray, and every keyword
    /// group blue, with bold removed. Each name looked up must exist in the definition, because the
    /// results are used without null checks.
    /// </summary>
    private void UpdateCSSyntaxColors()
    {
      IHighlightingDefinition def = editor.SyntaxHighlighting;
      HighlightingColor misc = def.GetNamedColor("StringInterpolation");
      HighlightingColor punk = def.GetNamedColor("Punctuation");
      HighlightingColor num = def.GetNamedColor("NumberLiteral");
      HighlightingColor comment = def.GetNamedColor("Comment");
      HighlightingColor methodCall = def.GetNamedColor("MethodCall");
      HighlightingColor stringLit = def.GetNamedColor("String");
      HighlightingColor charLit = def.GetNamedColor("Char");
      var black = new SimpleHighlightingBrush(System.Windows.Media.Colors.Black);
      misc.Foreground = punk.Foreground = num.Foreground = black;
      comment.Foreground = new SimpleHighlightingBrush(System.Windows.Media.Colors.Green);
      methodCall.Foreground = new SimpleHighlightingBrush(System.Windows.Media.Color.FromRgb(116, 83, 31));
      var brush = new SimpleHighlightingBrush(System.Windows.Media.Colors.Brown);
      stringLit.Foreground = brush;
      charLit.Foreground = new SimpleHighlightingBrush(System.Windows.Media.Colors.Red);
      HighlightingColor blue = def.GetNamedColor("Preprocessor");
      blue.Foreground = new SimpleHighlightingBrush(System.Windows.Media.Colors.DarkGray);

      HighlightingColor setAddRem = def.GetNamedColor("GetSetAddRemove");
      HighlightingColor visibility = def.GetNamedColor("Visibility");
      HighlightingColor paraMod = def.GetNamedColor("ParameterModifiers");
      HighlightingColor modifiers = def.GetNamedColor("Modifiers");
      HighlightingColor boolean = def.GetNamedColor("TrueFalse");
      HighlightingColor keywords = def.GetNamedColor("Keywords");
      HighlightingColor valueTypeKeywords = def.GetNamedColor("ValueTypeKeywords");
      HighlightingColor semanticKeywords = def.GetNamedColor("SemanticKeywords");
      HighlightingColor namespaceKeywords = def.GetNamedColor("NamespaceKeywords");
      HighlightingColor referenceTypeKeywords = def.GetNamedColor("ReferenceTypeKeywords");
      HighlightingColor thisOrBase = def.GetNamedColor("ThisOrBaseReference");
      HighlightingColor nullOrValue = def.GetNamedColor("NullOrValueKeywords");
      HighlightingColor gotoKeywords = def.GetNamedColor("GotoKeywords");
      HighlightingColor contextKeywords = def.GetNamedColor("ContextKeywords");
      HighlightingColor exceptionKeywords = def.GetNamedColor("ExceptionKeywords");
      HighlightingColor checkedKeywords = def.GetNamedColor("CheckedKeyword");
      HighlightingColor unsafeKeywords = def.GetNamedColor("UnsafeKeywords");
      HighlightingColor operatorKeywords = def.GetNamedColor("OperatorKeywords");
      HighlightingColor typeKeywords = def.GetNamedColor("TypeKeywords");
      HighlightingColor usingKeyword = def.GetNamedColor("SemanticKeywords");
      var keywBrush = new SimpleHighlightingBrush(System.Windows.Media.Colors.Blue);
      usingKeyword.Foreground = typeKeywords.Foreground = operatorKeywords.Foreground = unsafeKeywords.Foreground = checkedKeywords.Foreground =
        exceptionKeywords.Foreground = contextKeywords.Foreground = gotoKeywords.Foreground = nullOrValue.Foreground = thisOrBase.Foreground =
        referenceTypeKeywords.Foreground = namespaceKeywords.Foreground = semanticKeywords.Foreground = valueTypeKeywords.Foreground =
        keywords.Foreground = boolean.Foreground = modifiers.Foreground = paraMod.Foreground = visibility.Foreground = setAddRem.Foreground = keywBrush;

      foreach (HighlightingColor color in def.NamedHighlightingColors)
      {
        color.FontWeight = null;
      }

      // Assigning the same definition again would not register as a change, so clearing it first
      // makes the editor re-read the modified colors.
      editor.SyntaxHighlighting = null;
      editor.SyntaxHighlighting = def;
    }

    #endregion Public Properties

    /// <summary>
    /// Returns the run of letters, digits and dots that ends just before caretPosition, or "" when
    /// there is none. Example: in "x = Text1.Font" with caretPosition 14, the scan stops at the
    /// space (index 3), steps forward to 4 and returns "Text1.Font".
    /// </summary>
    private string GetTextAtCaret(int caretPosition)
    {
      int startOffset = caretPosition - 1;
      string txt = editor.Text;
      while (startOffset > 0 && (char.IsLetterOrDigit(txt[startOffset]) || txt[startOffset] == '.'))
        startOffset--;

      // Steps past the character that ended the scan; when the scan reaches offset 0 it stops
      // without testing that character, so the character is kept.
      if (startOffset > 0) startOffset++;

      // caretPosition 0 gives startOffset -1 and returns empty.
      if (startOffset < 0 || caretPosition - startOffset <= 0)
        return ""; // nothing at caret

      return txt.Substring(startOffset, caretPosition - startOffset);
    }

    /// <summary>
    /// Returns '\0' outside the text, so the equals check in ShowCompletion is false near the start
    /// of the text.
    /// </summary>
    private char GetCharAtCaret(int caretPosition)
    {
      string txt = editor.Text;
      if (caretPosition < 0 || caretPosition >= txt.Length) return '\0';
      return txt[caretPosition];
    }

    /// <summary>
    /// Works like GetTextAtCaret but also stops at dots, so "Text1.Fo" yields "Fo"; it is used to
    /// widen the replaced span after Ctrl+Space.
    /// </summary>
    private string GetWordAtCaret(int caretPosition)
    {
      int startOffset = caretPosition - 1;
      string txt = editor.Text;
      while (startOffset > 0 && char.IsLetterOrDigit(txt[startOffset]))
        startOffset--;

      if (startOffset > 0) startOffset++;

      if (startOffset < 0 || caretPosition - startOffset <= 0)
        return ""; // nothing at caret

      return txt.Substring(startOffset, caretPosition - startOffset);
    }

    /// <summary>
    /// Chooses the completion action from the typed text, extracts the expression before the caret
    /// and shows a popup only when DoCodeCompletion produced items.
    /// </summary>
    private void ShowCompletion(string enteredText, bool ctrlSpace)
    {
      if (!AllowCodeCompletion)
        return;

      string offset = "";
      CompletionAction action = CompletionAction.None;

      if (enteredText == ".")
      {
        action = CompletionAction.DotEntered;
        // The caret sits after the new dot, so the scan ends before it: typing "." after
        // "Text1.Font" passes "Text1.Font".
        offset = GetTextAtCaret(editor.CaretOffset - 1);
      }
      else if (ctrlSpace)
      {
        action = CompletionAction.CtrlSpacePressed;
        offset = GetTextAtCaret(editor.CaretOffset);
      }
      else if (enteredText == " " && GetCharAtCaret(editor.CaretOffset - 2) == '=')
      {
        // Expects the form "expr = ": at the caret minus 1 is the space just typed, minus 2 the
        // '=', and minus 3 the space before it. So "A.B = " passes "A.B".
        action = CompletionAction.EqualEntered;
        offset = GetTextAtCaret(editor.CaretOffset - 3);
      }

      if (action != CompletionAction.None)
      {
        completionWindow = new CompletionWindow(editor.TextArea);
        completionWindow.ResizeMode = ResizeMode.NoResize;
        IList<ICompletionData> data = completionWindow.CompletionList.CompletionData;
        CompletionEventArgs e = new CompletionEventArgs(data, offset, action);
        DoCodeCompletion(e);
        if (action == CompletionAction.CtrlSpacePressed)
        {
          var word = GetWordAtCaret(editor.CaretOffset);
          // StartOffset begins at the caret. Moving it back by the partial word makes a chosen
          // item replace what was already typed, so "Fo" becomes "Font".
          completionWindow.StartOffset = completionWindow.StartOffset - word.Length;
        }
        if (data.Count > 0)
        {
          completionWindow.Show();
          // Clearing the field on close stops TextEntering from forwarding keys to a closed popup.
          completionWindow.Closed += delegate
          {
            completionWindow = null;
          };
        }
      }
    }

    private void editor_TextArea_TextEntered(object sender, TextCompositionEventArgs e)
    {
      ShowCompletion(e.Text, false);
    }

    private void OnCtrlSpaceCommand(object sender, ExecutedRoutedEventArgs executedRoutedEventArgs)
    {
      ShowCompletion(null, true);
    }

    /// <summary>
    /// Runs before a character is inserted. A character that is neither a letter nor a digit, such
    /// as '.', '(' or a space, first commits the selected item, so typing "Fo" then "." gives
    /// "Font.".
    /// </summary>
    private void editor_TextArea_TextEntering(object sender, TextCompositionEventArgs e)
    {
      if (!AllowCodeCompletion)
        return;

      if (e.Text.Length > 0 && completionWindow != null)
      {
        if (!char.IsLetterOrDigit(e.Text[0]))
        {
          completionWindow.CompletionList.RequestInsertion(e);
        }
      }
    }

    #region Public Methods
    /// <inheritdoc/>
    public override void Cut()
    {
      editor.Cut();
    }

    /// <inheritdoc/>
    public override void Copy()
    {
      editor.Copy();
    }

    /// <inheritdoc/>
    public override void Paste()
    {
      editor.Paste();
    }

    /// <inheritdoc/>
    public override bool CanUndo => editor.CanUndo;

    /// <inheritdoc/>
    public override void Undo()
    {
      editor.Undo();
    }

    /// <inheritdoc/>
    public override bool CanRedo => editor.CanRedo;

    /// <inheritdoc/>
    public override void Redo()
    {
      editor.Redo();
    }

    /// <inheritdoc/>
    public override void Select(int start, int length)
    {
      editor.Select(start, length);
    }

    /// <inheritdoc/>
    public override void SelectAll()
    {
      editor.SelectAll();
    }

    /// <inheritdoc/>
    public override void Focus()
    {
      // Pumps pending WinForms messages, then queues the focus call on the editor's dispatcher so
      // that it runs after work already waiting there.
      WinForm.Application.DoEvents();
      editor.Dispatcher.InvokeAsync(() => editor.Focus());
    }

    /// <inheritdoc/>
    public override void Locate(int line, int column)
    {
      // AvalonEdit line and column numbers are 1-based.
      editor.CaretOffset = editor.Document.GetOffset(line, column);
    }

    /// <inheritdoc/>
    public override void SetCaretFromMousePosition(WinPoint pos)
    {
      // Dividing by DpiScale turns device pixels into WPF units; at scale 1.5, (300, 150) becomes
      // (200, 100). A null location means the point lies outside the text, and the caret stays
      // where it is.
      var loc = editor.GetPositionFromPoint(new System.Windows.Point(pos.X / DpiScale, pos.Y / DpiScale));
      if (loc != null)
        Locate(loc.Value.Line, loc.Value.Column);
    }

    /// <inheritdoc/>
    public override void UpdateInternals(Report report)
    {
      this.report = report;
    }

    /// <inheritdoc/>
    public override bool Find(string text, SearchOptions options)
    {
      // Searches forward from the caret unless EntireScope is set, then selects the first hit and
      // returns true.
      int start = options.HasFlag(SearchOptions.EntireScope) ? 0 : editor.CaretOffset;
      string source = editor.Text;

      // Case is ignored by uppercasing both strings.
      if (!options.HasFlag(SearchOptions.CaseSensitive))
      {
        text = text.ToUpper();
        source = source.ToUpper();
      }

      while (start < source.Length)
      {
        int pos = source.IndexOf(text, start);
        if (pos != -1)
        {
          // A match that is not a whole word is skipped by resuming right after it; the loop ends
          // when IndexOf finds nothing or start passes the end.
          if (options.HasFlag(SearchOptions.WholeWordsOnly) && !FastReport.Utils.TextUtils.IsWholeWord(source, pos, text.Length))
            start = pos + text.Length;
          else
          {
            editor.SelectionStart = pos;
            editor.SelectionLength = text.Length;
            return true;
          }
        }
        else
          break;
      }

      return false;
    }

    #endregion Public Methods

    /// <summary>
    /// Hosts the WPF editor through SetControl, wires the typing events for completion and binds
    /// Ctrl+Space to a routed command on the editor.
    /// </summary>
    public AvalonSyntaxEditor() : base()
    {
      editor = new ICSharpCode.AvalonEdit.TextEditor();
      SetControl(editor);
      foldingManager = FoldingManager.Install(editor.TextArea);
      editor.HorizontalScrollBarVisibility = editor.VerticalScrollBarVisibility =
        Windows.Controls.ScrollBarVisibility.Auto;
      editor.Padding = new Windows.Thickness(4, 2, 0, 0);
      // Forwards every text change to the base class notification.
      editor.TextChanged += (s, e) => OnTextChanged();
      editor.TextArea.TextEntering += editor_TextArea_TextEntering;
      editor.TextArea.TextEntered += editor_TextArea_TextEntered;

      RoutedCommand cmd = new RoutedCommand();
      cmd.InputGestures.Add(new KeyGesture(Key.Space, ModifierKeys.Control));
      editor.CommandBindings.Add(new CommandBinding(cmd, OnCtrlSpaceCommand));
    }

    /// <summary>
    /// One popup entry: the name inserted on completion, its icon, and an HTML description rendered
    /// lazily.
    /// </summary>
    private class CompletionData : ICSharpCode.AvalonEdit.CodeCompletion.ICompletionData
    {
      private string htmlDescription;
      private FastReport.Controls.HtmlDescriptionTextBlock descriptionTextBlock;

      public CompletionData(string text, string htmlDescription, System.Drawing.Image image)
      {
        Text = text;
        this.htmlDescription = htmlDescription;
        Image = WinForm.Helper.GetImage(image, 0, 0);
      }

      public ImageSource Image { get; }

      public string Text { get; private set; }

      // Use this property if you want to show a fancy UIElement in the list.
      public object Content => Text;

      /// <summary>
      /// Built on first request and cached; assignments are ignored.
      /// </summary>
      public object Description
      {
        get
        {
          if (descriptionTextBlock == null)
            CreateTextBlock();
          return descriptionTextBlock;
        }
        set
        {
        }
      }

      /// <summary>
      /// Every entry has equal priority.
      /// </summary>
      public double Priority => 0;

      public void Complete(TextArea textArea, ICSharpCode.AvalonEdit.Document.ISegment completionSegment,
          EventArgs insertionRequestEventArgs)
      {
        // Replaces the span from the window's start offset to the caret with the item name.
        textArea.Document.Replace(completionSegment, Text);
      }

      /// <summary>
      /// The description is parsed once, when the text block is created.
      /// </summary>
      private void CreateTextBlock()
      {
        descriptionTextBlock = new FastReport.Controls.HtmlDescriptionTextBlock();
        descriptionTextBlock.Image = Image;
        descriptionTextBlock.Description = htmlDescription;
        descriptionTextBlock.ParseDescription();
      }
    }
  }
}
