/*
 * Holds the captions, messages, format patterns and style keys used across the editor as public
 * static string fields that start with English text, and lets Localize replace most of them with
 * entries from the StringConsts resources embedded in the executing assembly. Callers read the
 * fields directly, so there is no lookup when a value is used; a value copied out before Localize
 * runs keeps the English text. Localize overwrites fields in a fixed order inside one try block,
 * so a failure stops the remaining assignments silently. Several groups are never assigned by
 * Localize and stay English whatever the culture: the compiler error texts, code completion hints,
 * syntax style keys, menus aside, and a few single fields.
 */
using System;
using System.Reflection;
using System.Resources;

namespace FastReport.Common
{
  /// <summary>
  /// Strings constants.
  /// </summary>
  public class StringConsts
  {
    /// <summary>
    /// The private constructor stops code outside the class from creating instances; every member
    /// is static, so there is no per-instance state and all callers share one set of strings.
    /// </summary>
    private StringConsts()
    {
    }

    /// <summary>
    /// Load strings from localization resource file.
    /// </summary>
    public static void Localize()
    {
      // The base name has to match the manifest name of the embedded resource, and the lookup
      // searches the assembly this code is compiled into, not the caller's. Each GetString call
      // below uses the current UI culture and falls back through parent cultures to the neutral
      // resources; a key found at no level returns null, which replaces the English default with
      // null instead of keeping it.
      ResourceManager manager = new ResourceManager("FastReport.Common.StringConsts", Assembly.GetExecutingAssembly());
      // The empty catch swallows any exception, such as a missing resource set, so the caller
      // never sees a failure. Because the assignments run one after another, an exception partway
      // leaves the earlier fields localized and every later field at whatever it held before.
      try
      {
        // Keys in this first block match their field names, but later blocks use different keys,
        // such as "DlgGoto" for DlgGotoCaption. Renaming a field therefore needs no change to the
        // resources, while renaming a resource entry needs the matching string here changed too.
        LineNumberCaption = manager.GetString("LineNumberCaption");
        NofMstr = manager.GetString("NofMstr");
        LineNofMstr = manager.GetString("LineNofMstr");
        LineStr = manager.GetString("LineStr");
        PageNofMstr = manager.GetString("PageNofMstr");
        PageStr = manager.GetString("PageStr");

        TabCommonText = manager.GetString("TabCommonText");
        TabAllText = manager.GetString("TabAllText");
        // Unlike the English default, which puts "<BR>" between the link and the hint, the
        // localized value is built as the placeholder, a carriage return and line feed, then the
        // resource text. Formatting the result with "Page1" gives "Page1", a line break, then the
        // translated hint. If the key is missing, concatenation with null adds nothing, leaving
        // just "{0}\r\n", so only the formatted argument and a line break remain.
        DefaultHyperTextHint = "{0}\r\n" + manager.GetString("DefaultHyperTextHint");
        DefaultDragMarginHint = manager.GetString("DefaultDragMarginHint");

        //Print Option Dialog
        EmptyOption = manager.GetString("EmptyOption");
        // Only PrintOptionsButtonText is loaded here. PrintOptions, declared next to it with the
        // same default "&Options", is never assigned by Localize and stays English.
        PrintOptionsButtonText = manager.GetString("PrintOptionsButtonText");
        // The error messages are loaded inside the print options block, although their fields are
        // declared in the ErrorWin region further down. ErrorCaption in that region has no
        // assignment here and keeps its English default.
        InvalidTypeName = manager.GetString("InvalidTypeName");
        InvalidPropName = manager.GetString("InvalidPropName");
        InvalidTabStop = manager.GetString("InvalidTabStop");
        InvalidMarginColumn = manager.GetString("InvalidMarginColumn");
        InvalidReference = manager.GetString("InvalidReference");
        InvalidRange = manager.GetString("InvalidRange");
        StringNotFound = manager.GetString("StringNotFound");
        SearchReachedStartPos = manager.GetString("SearchReachedStartPos");

        //  Goto Dialog
        DlgGotoCaption = manager.GetString("DlgGoto");
        // The Goto dialog keys join a control-style prefix to a dialog suffix, such as
        // "laEnterNewLine_Goto" and "btOK_Goto". Each resource file needs exactly these spellings,
        // or GetString returns null for the field.
        EnterNewLineCaption = manager.GetString("laEnterNewLine_Goto");
        OKCaption_GotoDlg = manager.GetString("btOK_Goto");
        CancelCaption_GotoDlg = manager.GetString("btCancel_Goto");

        // Print Option Dialog
        DlgPrintOptionsCaption = manager.GetString("DlgPrintOptions");
        // Keys in this block end in "_PrintOptions". They are separate entries from the similar
        // captions of the syntax settings dialog, so a translation can word the two dialogs
        // differently.
        FileToPrintCaption = manager.GetString("gbFileToPrint_PrintOptions");
        OptionsCaption = manager.GetString("gbOptions_PrintOptions");

        FileNameCaption = manager.GetString("laFileName_PrintOptions");

        PrintSelectionCaption = manager.GetString("chbPrintSelection_PrintOptions");
        UseHeaderCaption = manager.GetString("chbUseHeader_PrintOptions");
        UseFooterCaption = manager.GetString("chbUseFooter_PrintOptions");
        // LineNumbersCaption_PrintOptionsDlg and WordWrapCaption_PrintOptionsDlg come from their
        // own keys, apart from the syntax settings fields with the same English text. Changing one
        // resource entry therefore leaves the other dialog's caption as it was.
        LineNumbersCaption_PrintOptionsDlg = manager.GetString("chbLineNumbers_PrintOptions");
        PageNumbersCaption = manager.GetString("chbPageNumbers_PrintOptions");
        WordWrapCaption_PrintOptionsDlg = manager.GetString("chbWordWrap_PrintOptions");
        UseSyntaxCaption = manager.GetString("chbUseSyntax_PrintOptions");
        UseColorsCaption = manager.GetString("chbUseColors_PrintOptions");
        DisplayProgressCaption = manager.GetString("chbDisplayProgress_PrintOptions");

        OkCaption_PrintOptionsDlg = manager.GetString("btOk_PrintOptions");
        CancelCaption_PrintOptionsDlg = manager.GetString("btCancel_PrintOptions");

        // Search Dialog
        DlgSearchCaption = manager.GetString("DlgSearch");
        // Three separate title captions are loaded for find alone, replace alone and the combined
        // form, each from its own key.
        DlgReplaceCaption = manager.GetString("DlgReplace");
        DlgSearchReplaceCaption = manager.GetString("DlgSearchReplace");
        FindWhatCaption = manager.GetString("laFindWhat_SearchDlg");
        ReplaceWithCaption = manager.GetString("laReplaceWith_SearchDlg");
        MatchCaseCaption = manager.GetString("chbMatchCase_SearchDlg");
        MatchWholeWordCaption = manager.GetString("chbMatchWholeWord_SearchDlg");
        SearchHiddenTextCaption = manager.GetString("chbSearchHiddenText_SearchDlg");
        SearchUpCaption = manager.GetString("chbSearchUp_SearchDlg");
        UseRegularExpressionsCaption = manager.GetString("chbUseRegularExpressions_SearchDlg");
        PromptOnReplaceCaption = manager.GetString("chbPromptOnReplace_SearchDlg");
        SearchCaption = manager.GetString("gbSearch_SearchDlg");
        FromCursorCaption = manager.GetString("rbFromCursor_SearchDlg");
        EntireScopeCaption = manager.GetString("rbEntireScope_SearchDlg");
        AllOpenDocumentsScope = manager.GetString("rbAllOpenDocumentsScope_SearchDlg");
        CurrentProjectScope = manager.GetString("rbCurrentProjectScope_SearchDlg");
        SelectionOnlyCaption = manager.GetString("chbSelectionOnly_SearchDlg");
        FindNextCaption = manager.GetString("btFindNext_SearchDlg");
        FindOptionsCaption = manager.GetString("gbFindOptions_SearchDlg");
        ReplaceCaption = manager.GetString("btReplace_SearchDlg");
        ReplaceAllCaption = manager.GetString("btReplaceAll_SearchDlg");
        MarkAllCaption = manager.GetString("btMarkAll_SearchDlg");
        LookInCaption = manager.GetString("laLookIn_SearchDlg");
        CloseCaption = manager.GetString("btClose_SearchDlg");
        HelpCaption = manager.GetString("btHelp_SearchDlg");
        // Each resource value replaces the whole caption, including the leading regular expression
        // token such as "*" or "^". A translated entry must therefore carry that token itself;
        // nothing here adds it back.
        SingleCharCaption = manager.GetString("miSingleChar_SearchDlg");
        ZeroOrMoreCaption = manager.GetString("miZeroOrMore_SearchDlg");
        OneOrMoreCaption = manager.GetString("miOneOrMore_SearchDlg");
        BeginLineCaption = manager.GetString("miBeginLine_SearchDlg");
        EndLineCaption = manager.GetString("miEndLine_SearchDlg");
        LineBreakCaption = manager.GetString("miLineBreak_SearchDlg");
        OneCharInSetCaption = manager.GetString("miOneCharInSet_SearchDlg");
        OneCharNotInSetCaption = manager.GetString("miOneCharNotInSet_SearchDlg");
        OrCaption = manager.GetString("miOr_SearchDlg");
        EscapeCaption = manager.GetString("miEscape_SearchDlg");
        TagCaption = manager.GetString("miTag_SearchDlg");
        FindWhatTextCaption = manager.GetString("miFindWhatText_SearchDlg");
        TagExpressionCaption = manager.GetString("miTagExpression_SearchDlg");
        // ConfirmReplaceText and OccurencesReplaced are format patterns with a {0} placeholder. A
        // translation that drops the placeholder still formats without error but loses the
        // inserted text.
        ConfirmReplaceText = manager.GetString("ConfirmReplaceText");
        OccurencesReplaced = manager.GetString("OccurencesReplaced");
        ConfirmReplace = manager.GetString("ConfirmReplace");

        // Syntax Settings Dialog
        //     Colors Caption
        IdentsName = manager.GetString("IdentsName");
        // These display names are what the syntax settings dialog lists. Their lowercase internal
        // counterparts are loaded from separate keys in the next block, and BracesName,
        // OperatorsName, FunctionsName, ObjectsName and NewObjectsName have no internal-name field
        // in this class.
        NumbersName = manager.GetString("NumbersName");
        ReswordsName = manager.GetString("ReswordsName");
        CommentsName = manager.GetString("CommentsName");
        StringsName = manager.GetString("StringsName");
        WhiteSpaceName = manager.GetString("WhiteSpaceName");
        DirectivesName = manager.GetString("DirectivesName");
        XMLCommentsName = manager.GetString("XMLCommentsName");
        HTMLParamsName = manager.GetString("HTMLParamsName");
        LineNumbersName = manager.GetString("LineNumbersName");
        HyperTextName = manager.GetString("HyperTextName");
        MisspelledWordsName = manager.GetString("MisspelledWordsName");
        SyntaxErrorsName = manager.GetString("SyntaxErrorsName");
        CodeSnippetsName = manager.GetString("CodeSnippetsName");
        SymbolsName = manager.GetString("SymbolsName");
        BracesName = manager.GetString("BracesName");
        OperatorsName = manager.GetString("OperatorsName");
        FunctionsName = manager.GetString("FunctionsName");
        ObjectsName = manager.GetString("ObjectsName");
        NewObjectsName = manager.GetString("NewObjectsName");
        LineModificatorChangedName = manager.GetString("LineModificatorChangedName");
        LineModificatorSavedName = manager.GetString("LineModificatorSavedName");
        LineSeparatorName = manager.GetString("LineSeparatorName");
        WindowColorName = manager.GetString("WindowColorName");
        BraceMatchingName = manager.GetString("BraceMatchingName");
        GutterPenColorName = manager.GetString("GutterPenColorName");
        CodeOutlinePenColorName = manager.GetString("CodeOutlinePenColorName");
        ActiveSelectionName = manager.GetString("ActiveSelectionName");
        InactiveSelectionName = manager.GetString("InactiveSelectionName");

        // The internal names come from the resources too, so whatever a resource holds replaces
        // these lowercase defaults. The Style fields in the Syntax Colors region repeat several of
        // the same values but are never loaded, so after Localize the two sets can hold different
        // text.
        IdentsInternalName = manager.GetString("IdentsInternalName");
        NumbersInternalName = manager.GetString("NumbersInternalName");
        ReswordsInternalName = manager.GetString("ReswordsInternalName");
        CommentsInternalName = manager.GetString("CommentsInternalName");
        StringsInternalName = manager.GetString("StringsInternalName");
        WhiteSpaceInternalName = manager.GetString("WhiteSpaceInternalName");
        DirectivesInternalName = manager.GetString("DirectivesInternalName");
        XMLCommentsInternalName = manager.GetString("XMLCommentsInternalName");
        HTMLParamsInternalName = manager.GetString("HTMLParamsInternalName");
        LineNumbersInternalName = manager.GetString("LineNumbersInternalName");
        HyperTextInternalName = manager.GetString("HyperTextInternalName");
        MisspelledWordsInternalName = manager.GetString("MisspelledWordsInternalName");
        SyntaxErrorsInternalName = manager.GetString("SyntaxErrorsInternalName");
        CodeSnippetsInternalName = manager.GetString("CodeSnippetsInternalName");
        SymbolsInternalName = manager.GetString("SymbolsInternalName");
        LineModificatorChangedInternalName = manager.GetString("LineModificatorChangedInternalName");
        LineModificatorSavedInternalName = manager.GetString("LineModificatorSavedInternalName");
        LineSeparatorInternalName = manager.GetString("LineSeparatorInternalName");
        WindowColorInternalName = manager.GetString("WindowColorInternalName");
        BraceMatchingInternalName = manager.GetString("BraceMatchingInternalName");
        GutterPenColorInternalName = manager.GetString("GutterPenColorInternalName");
        CodeOutlinePenColorInternalName = manager.GetString("CodeOutlinePenColorInternalName");
        ActiveSelectionInternalName = manager.GetString("ActiveSelectionInternalName");
        InactiveSelectionInternalName = manager.GetString("InactiveSelectionInternalName");

        // The syntax settings keys mostly end in "_SyntaxSettingDlg", with control-style prefixes
        // such as "tv", "tp", "gb", "chb", "la", "rb" and "bt" before the caption name.
        DlgSyntaxSettingsCaption = manager.GetString("DlgSyntaxSettings");
        PropertiesOptionsCaption = manager.GetString("tvProperties_Options_SyntaxSettingDlg");
        PropertiesGeneralCaption = manager.GetString("tvProperties_General_SyntaxSettingDlg");
        PropertiesFontsColorsCaption = manager.GetString("tvProperties_FontsWithColors_SyntaxSettingDlg");
        PropertiesAdditionalCaption = manager.GetString("tvProperties_Additional_SyntaxSettingDlg");
        PropertiesKeyboradCaption = manager.GetString("tvProperties_Keyboard_SyntaxSettingDlg");
        GeneralCaption = manager.GetString("tpGeneral_SyntaxSettingDlg");
        FontsAndColorsCaption = manager.GetString("tpFontsAndColors_SyntaxSettingDlg");
        AdditionalCaption = manager.GetString("tpAdditional_SyntaxSettingDlg");
        DocumentCaption = manager.GetString("gbDocument_SyntaxSettingDlg");
        GutterMarginCaption = manager.GetString("gbGutterMargin_SyntaxSettingDlg");
        // Two different fields carry line-number captions for this dialog: this one for the group
        // box, and CheckBoxLineNumbersCaption_SyntaxSettingsDlg further down for the check box.
        // They are loaded from separate keys.
        GroupBoxLineNumbersCaption_SyntaxSettingsDlg = manager.GetString("gbLineNumbers_SyntaxSettingDlg");
        WordWrapCaption_SyntaxSettingsDlg = manager.GetString("chbWordWrap_SyntaxSettingDlg");
        HighlightUrlsCaption = manager.GetString("chbHighlightUrls_SyntaxSettingDlg");
        DragAndDropCaption = manager.GetString("chbDragAndDrop_SyntaxSettingDlg");
        VertScrollBarCaption = manager.GetString("chbVertScrollBar_SyntaxSettingDlg");
        HorzScrollBarCaption = manager.GetString("chbHorzScrollBar_SyntaxSettingDlg");
        ForcedCaption = manager.GetString("chbForced_SyntaxSettingDlg");
        ShowGutterCaption = manager.GetString("chbShowGutter_SyntaxSettingDlg");
        ShowMarginCaption = manager.GetString("chbShowMargin_SyntaxSettingDlg");
        GutterWidthCaption = manager.GetString("laGutterWidth_SyntaxSettingDlg");
        MarginPositionCaption = manager.GetString("laMarginPosition_SyntaxSettingDlg");
        CheckBoxLineNumbersCaption_SyntaxSettingsDlg = manager.GetString("chbLineNumbers_SyntaxSettingDlg");
        LineNumbersOnGutterCaption = manager.GetString("chbLineNumbersOnGutter_SyntaxSettingDlg");
        FontCaption = manager.GetString("laFont_SyntaxSettingDlg");
        SizeCaption = manager.GetString("laSize_SyntaxSettingDlg");
        DisplayItemsCaption = manager.GetString("laDisplayItems_SyntaxSettingDlg");
        DescriptionCaption = manager.GetString("laDescription_SyntaxSettingDlg");
        ForeColorCaption = manager.GetString("laForeColor_SyntaxSettingDlg");
        BackColorCaption = manager.GetString("laBackColor_SyntaxSettingDlg");
        FontAttributesCaption = manager.GetString("gbFontAttributes_SyntaxSettingDlg");
        BoldCaption = manager.GetString("chbBold_SyntaxSettingDlg");
        ItalicCaption = manager.GetString("chbItalic_SyntaxSettingDlg");
        UnderlineCaption = manager.GetString("chbUnderline_SyntaxSettingDlg");
        SampleCaption = manager.GetString("laSample_SyntaxSettingDlg");
        SampleTextCaption = manager.GetString("laSampleText_SyntaxSettingDlg");
        NavigateOptionsCaption = manager.GetString("gbNavigateOptions_SyntaxSettingDlg");
        OutlineOptionsCaption = manager.GetString("gbOutlineOptions_SyntaxSettingDlg");
        TabOptionsCaption = manager.GetString("gbTabOptions_SyntaxSettingDlg");
        BeyondEolCaption = manager.GetString("chbBeyondEol_SyntaxSettingDlg");
        BeyondEofCaption = manager.GetString("chbBeyondEof_SyntaxSettingDlg");
        MoveOnRightButtonCaption = manager.GetString("chbMoveOnRightButton_SyntaxSettingDlg");
        AllowOutliningCaption = manager.GetString("chbAllowOutlining_SyntaxSettingDlg");
        ShowHintsCaption = manager.GetString("chbShowHints_SyntaxSettingDlg");
        TabSizesCaption = manager.GetString("laTabSizes_SyntaxSettingDlg");
        InsertSpacesCaption = manager.GetString("rbInsertSpaces_SyntaxSettingDlg");
        KeepTabsCaption = manager.GetString("rbKeepTabs_SyntaxSettingDlg");
        OKCaption_SyntaxSettingsDlg = manager.GetString("btOK_SyntaxSettingDlg");
        CancelCaption_SyntaxSettingsDlg = manager.GetString("btCancel_SyntaxSettingDlg");
        // AddColorTheme and DeleteColorTheme have no Caption suffix in their field names, but they
        // are loaded in the same way as the captions around them.
        AddColorTheme = manager.GetString("btAddColorTheme_SyntaxSettingDlg");
        DeleteColorTheme = manager.GetString("btDeleteColorTheme_SyntaxSettingDlg");

        // These three keys end in "_SyntaxSettingsDlg", with an extra "s", unlike the
        // "_SyntaxSettingDlg" keys above. The resource file has to use this exact spelling or the
        // fields become null.
        WhiteSpaceCaption_SyntaxSettingsDlg = manager.GetString("chbWhiteSpaceCaption_SyntaxSettingsDlg");
        LineModificatorCaption_SyntaxSettingsDlg = manager.GetString("chbLineModificatorCaption_SyntaxSettingsDlg");
        LineSeparatorCaption_SyntaxSettingsDlg = manager.GetString("chbLineSeparatorCaption_SyntaxSettingsDlg");

        // The keyboard mapping captions are loaded last in the settings group. An exception in any
        // earlier GetString leaves all of them, and the menu captions after them, at their English
        // defaults.
        KeyboardMappingSchemeCaption = manager.GetString("laKeyboardMappingScheme_SyntaxSettingDlg");
        ShowCommandsCaption = manager.GetString("laShowCommands_SyntaxSettingDlg");
        ShortcutsCaption = manager.GetString("laShortcuts_SyntaxSettingDlg");
        UseShortcutCaption = manager.GetString("laUseShortcut_SyntaxSettingDlg");
        ShortcutKeysCaption = manager.GetString("laShortcutKeys_SyntaxSettingDlg");
        ShortcutCurrentlyUsedCaption = manager.GetString("laShortcutCurrentlyUsed_SyntaxSettingDlg");
        SaveSchemeAsCaption = manager.GetString("btSaveSchemeAs_SyntaxSettingDlg");
        DeleteSchemeCaption = manager.GetString("btDeleteScheme_SyntaxSettingDlg");
        RemoveShortcutCaption = manager.GetString("btRemoveShortcut_SyntaxSettingDlg");
        AssignShortcutsCaption = manager.GetString("btAssignShortcuts_SyntaxSettingDlg");

        // The menu captions are the final assignments in the try block. They are the fields most
        // likely to stay English if loading fails partway.
        MenuUndoCaption = manager.GetString("miUndo_DefaultMenu");
        MenuRedoCaption = manager.GetString("miRedo_DefaultMenu");
        MenuCutCaption = manager.GetString("miCut_DefaultMenu");
        MenuCopyCaption = manager.GetString("miCopy_DefaultMenu");
        MenuPasteCaption = manager.GetString("miPaste_DefaultMenu");
        MenuDeleteCaption = manager.GetString("miDelete_DefaultMenu");
        MenuSelectAllCaption = manager.GetString("miSelectAll_DefaultMenu");
      }
      catch
      {
      }
    }
    #region Declaring String constants

    // FindForm
    public static string LineNumberCaption = "Line number ({0} - {1}):";

    /// <summary>
    /// These patterns are composite format strings, so any literal brace in a translation must be
    /// doubled. NofMstr formatted with 3 and 10 gives "3 of 10".
    /// </summary>
    public static string NofMstr = "{0} of {1}";
    /// <summary>
    /// The pattern places &lt;b&gt; tags around the first placeholder. Formatting with 5 and 40
    /// gives "Line &lt;b&gt;5&lt;/b&gt; of 40", so whatever shows this text receives the tags as
    /// part of the string.
    /// </summary>
    public static string LineNofMstr = "Line <b>{0}</b> of {1}";
    public static string LineStr = "Line";
    /// <summary>
    /// Same shape as LineNofMstr. Formatting with 2 and 7 gives "Page &lt;b&gt;2&lt;/b&gt; of 7".
    /// </summary>
    public static string PageNofMstr = "Page <b>{0}</b> of {1}";
    public static string PageStr = "Page";

    public static string TabCommonText = "Common";
    public static string TabAllText = "All";
    /// <summary>
    /// This English default separates the formatted link from the hint with "&lt;BR&gt;", while
    /// Localize rebuilds the field with a line break in that spot. The separator therefore depends
    /// on whether Localize has run.
    /// </summary>
    public static string DefaultHyperTextHint = "{0}<BR>Ctrl + Click to follow link";
    public static string DefaultDragMarginHint = "Ctrl + Click to drag the margin";

    #region Goto Dialog Strings
    /// <summary>
    /// Goto dialog captions. Each field is loaded by Localize from a key that differs from the
    /// field name.
    /// </summary>
    public static string DlgGotoCaption = "Goto Line";
    public static string EnterNewLineCaption = "Line number:";
    public static string OKCaption_GotoDlg = "OK";
    public static string CancelCaption_GotoDlg = "Cancel";

    #endregion

    #region Print Options Dialog Strings
    public static string EmptyOption = "None";
    /// <summary>
    /// PrintOptions is never assigned by Localize, unlike PrintOptionsButtonText, which holds the
    /// same default text.
    /// </summary>
    public static string PrintOptions = "&Options";
    public static string PrintOptionsButtonText = "&Options";

    public static string DlgPrintOptionsCaption = "Print Settings";
    public static string FileToPrintCaption = "File to Print:";
    public static string OptionsCaption = "Options:";

    public static string FileNameCaption = "File Name:";

    public static string PrintSelectionCaption = "Print selection";
    public static string UseHeaderCaption = "Header";
    public static string UseFooterCaption = "Footer";
    public static string LineNumbersCaption_PrintOptionsDlg = "Line Numbers";
    public static string PageNumbersCaption = "Page Numbers";
    public static string WordWrapCaption_PrintOptionsDlg = "Word Wrap";
    public static string UseSyntaxCaption = "Syntax print";
    public static string UseColorsCaption = "Color print";
    public static string DisplayProgressCaption = "Display progress";

    public static string OkCaption_PrintOptionsDlg = "OK";
    public static string CancelCaption_PrintOptionsDlg = "Cancel";
    #endregion

    #region Search Dialog Strings

    // SearchDialog
    public static string DlgSearchCaption = "Find";
    public static string DlgReplaceCaption = "Replace";
    public static string DlgSearchReplaceCaption = "Find and Replace";
    /// <summary>
    /// A single ampersand sits before a letter in many captions, such as "Fi&amp;nd what:".
    /// Translations keep whatever ampersands the resource value contains, because the value
    /// replaces the whole string.
    /// </summary>
    public static string FindWhatCaption = "Fi&nd what:";
    public static string ReplaceWithCaption = "Re&place with:";
    public static string MatchCaseCaption = "Match &case";
    public static string MatchWholeWordCaption = "Match &whole word";
    public static string SearchHiddenTextCaption = "Search &hidden text";
    public static string SearchUpCaption = "Search &up";
    public static string UseRegularExpressionsCaption = "Use &regular expressions";
    public static string PromptOnReplaceCaption = "Prompt on replace";
    public static string SearchCaption = "Search";
    public static string FromCursorCaption = "From cursor";
    public static string EntireScopeCaption = "&Entire scope";
    public static string AllOpenDocumentsScope = "All Open Documents";
    public static string CurrentProjectScope = "Current Project";
    public static string SelectionOnlyCaption = "Selection &Only";
    public static string FindNextCaption = "&Find Next";
    public static string FindOptionsCaption = "Find Options";
    public static string ReplaceCaption = "&Replace";
    public static string ReplaceAllCaption = "Replace &All";
    public static string MarkAllCaption = "&Bookmark All";
    public static string LookInCaption = "Look In:";
    public static string CloseCaption = "Close";
    public static string HelpCaption = "Help";

    // Special drop down checkboxes
    public static string SingleCharCaption = ". Any single character";
    public static string ZeroOrMoreCaption = "* Zero or more";
    public static string OneOrMoreCaption = "+ One or more";
    public static string BeginLineCaption = "^ Beginning of line";
    public static string EndLineCaption = "$ End of line";
    /// <summary>
    /// In C# source, "\\n" is a backslash followed by the letter n, so this caption holds those two
    /// characters and no line break. The same applies to the single backslash produced by "\\" in
    /// EscapeCaption.
    /// </summary>
    public static string LineBreakCaption = "\\n Line break";
    public static string OneCharInSetCaption = "[] Any one character in the set";
    public static string OneCharNotInSetCaption = "[^] Any one character not in the set";
    public static string OrCaption = "| Or";
    public static string EscapeCaption = "\\ Escape Special Character";
    public static string TagCaption = "() Tag expression";
    /// <summary>
    /// "$0" is kept as literal text in this caption; nothing in this class substitutes a value for
    /// it.
    /// </summary>
    public static string FindWhatTextCaption = "$0 Find What Text";
    public static string TagExpressionCaption = "Tagged Expression";
    public static string ConfirmReplaceText = "Replace this occurrence of {0}";
    /// <summary>
    /// A format pattern with one placeholder. Formatting with 4 gives "4 occurence(s) replaced."
    /// </summary>
    public static string OccurencesReplaced = "{0} occurence(s) replaced.";
    public static string ConfirmReplace = "Confirm";
    #endregion

    #region Syntax Settings Dialog Strings
    //     Colors Caption
    public static string IdentsName = "Identifiers";
    public static string NumbersName = "Numbers";
    public static string ReswordsName = "ResWords";
    public static string CommentsName = "Comments";
    public static string StringsName = "Strings";
    public static string WhiteSpaceName = "WhiteSpace";
    public static string DirectivesName = "Directives";
    public static string XMLCommentsName = "XML Comments";
    public static string HTMLParamsName = "HTML Params";
    public static string LineNumbersName = "Line Numbers";
    public static string HyperTextName = "HyperText";
    public static string MisspelledWordsName = "Misspelled Words";
    public static string SyntaxErrorsName = "Syntax Errors";
    public static string CodeSnippetsName = "Code Snippets";
    public static string SymbolsName = "Symbols";
    public static string BracesName = "Braces";
    public static string OperatorsName = "Operators";
    public static string FunctionsName = "Functions";
    public static string ObjectsName = "Objects";
    public static string NewObjectsName = "New Objects";
    public static string LineModificatorChangedName = "Line Modificator Changed";
    public static string LineModificatorSavedName = "Line Modificator Saved";
    public static string LineSeparatorName = "Line Separator";
    public static string WindowColorName = "Window Color";
    public static string BraceMatchingName = "Brace Matching";
    public static string GutterPenColorName = "Gutter Pen Color";
    public static string CodeOutlinePenColorName = "Code Outline Pen Color";
    public static string ActiveSelectionName = "Active Selection Color";
    public static string InactiveSelectionName = "Inactive Selection Color";

    /// <summary>
    /// Lowercase internal names paired with the display names above. Localize overwrites them from
    /// resources like the rest, so they are not fixed values once it has run.
    /// </summary>
    public static string IdentsInternalName = "idents";
    public static string NumbersInternalName = "numbers";
    public static string ReswordsInternalName = "reswords";
    public static string CommentsInternalName = "comments";
    public static string StringsInternalName = "strings";
    public static string WhiteSpaceInternalName = "whitespace";
    public static string DirectivesInternalName = "directives";
    public static string XMLCommentsInternalName = "xmlcomments";
    public static string HTMLParamsInternalName = "htmlparams";
    public static string LineNumbersInternalName = "linenumbers";
    public static string HyperTextInternalName = "hypertext";
    public static string MisspelledWordsInternalName = "spelling";
    public static string SyntaxErrorsInternalName = "syntax errors";
    public static string CodeSnippetsInternalName = "codes nippets";
    public static string SymbolsInternalName = "symbols";

    public static string LineModificatorChangedInternalName = "linemodificatorchanged";
    public static string LineModificatorSavedInternalName = "linemodificatorsaved";
    public static string LineSeparatorInternalName = "lineseparator";
    public static string WindowColorInternalName = "windowcolor";
    public static string BraceMatchingInternalName = "bracematching";
    public static string GutterPenColorInternalName = "gutterpencolor";
    public static string CodeOutlinePenColorInternalName = "codeoutlinepencolor";
    public static string ActiveSelectionInternalName = "activeselectioncolor";
    public static string InactiveSelectionInternalName = "inactiveselectioncolor";


    /// <summary>
    /// Syntax settings dialog captions, all overwritten by Localize from the "_SyntaxSettingDlg"
    /// keys.
    /// </summary>
    public static string DlgSyntaxSettingsCaption = "Syntax Settings";
    public static string PropertiesOptionsCaption = "Options";
    public static string PropertiesGeneralCaption = "General";
    public static string PropertiesFontsColorsCaption = "Fonts and Colors";
    public static string PropertiesAdditionalCaption = "Additional";
    public static string PropertiesKeyboradCaption = "Keyboard";
    public static string GeneralCaption = "General";
    /// <summary>
    /// The doubled ampersand in "Fonts&amp;&amp;Colors", also used in "Gutter&amp;&amp;Margin",
    /// differs from the single ampersand before a letter in captions such as "&amp;Size:". Any
    /// consumer that treats "&amp;" as an access-key marker shows one literal ampersand here.
    /// </summary>
    public static string FontsAndColorsCaption = "Fonts&&Colors";
    public static string AdditionalCaption = "Additional";
    public static string DocumentCaption = "Document";
    public static string GutterMarginCaption = "Gutter&&Margin";
    public static string GroupBoxLineNumbersCaption_SyntaxSettingsDlg = "Line Numbers";
    public static string WordWrapCaption_SyntaxSettingsDlg = "Word Wrap";
    public static string HighlightUrlsCaption = "Highlight Urls";
    public static string DragAndDropCaption = "&Drag and drop text";
    public static string VertScrollBarCaption = "&Vertical scroll bar";
    public static string HorzScrollBarCaption = "&Horizontal scroll bar";
    public static string ForcedCaption = "Forced scroll bars";
    public static string ShowGutterCaption = "Show Gutter";
    public static string ShowMarginCaption = "Show Margin";
    public static string GutterWidthCaption = "Gutter width:";
    public static string MarginPositionCaption = "Margin position:";
    public static string CheckBoxLineNumbersCaption_SyntaxSettingsDlg = "Show Line Numbers";
    public static string LineNumbersOnGutterCaption = "Display on Gutter";
    public static string FontCaption = "Font:";
    public static string SizeCaption = "&Size:";
    public static string DisplayItemsCaption = "&Display items:";
    public static string DescriptionCaption = "Description:";
    public static string ForeColorCaption = "Fore Color:";
    public static string BackColorCaption = "Back Color:";
    public static string FontAttributesCaption = "Attributes:";
    public static string BoldCaption = "Bold";
    public static string ItalicCaption = "Italic";
    public static string UnderlineCaption = "Underline";
    public static string SampleCaption = "Sample:";
    /// <summary>
    /// The sample text has no placeholder and is loaded from its own key, so a translation can
    /// substitute letters suited to the language.
    /// </summary>
    public static string SampleTextCaption = "AaBbYyZz";
    public static string NavigateOptionsCaption = "Navigate Options";
    public static string OutlineOptionsCaption = "Outline Options";
    public static string TabOptionsCaption = "Tab Options";
    public static string BeyondEolCaption = "Beyond Eol";
    public static string BeyondEofCaption = "Beyond Eof";
    public static string MoveOnRightButtonCaption = "Move on Right Button";
    public static string AllowOutliningCaption = "Allow outlining";
    public static string ShowHintsCaption = "Show Hints";
    public static string TabSizesCaption = "Tab Sizes:";
    public static string InsertSpacesCaption = "Insert s&paces";
    public static string KeepTabsCaption = "&Keep tabs";
    public static string OKCaption_SyntaxSettingsDlg = "OK";
    public static string CancelCaption_SyntaxSettingsDlg = "Cancel";
    public static string AddColorTheme = "Add Color Theme";
    public static string DeleteColorTheme = "Delete Color Theme";

    // keyboard
    public static string WhiteSpaceCaption_SyntaxSettingsDlg = "White space";
    /// <summary>
    /// Display captions for the white space, line modificator and line separator items, loaded from
    /// the keys spelled with "_SyntaxSettingsDlg".
    /// </summary>
    public static string LineModificatorCaption_SyntaxSettingsDlg = "Line modificator";
    public static string LineSeparatorCaption_SyntaxSettingsDlg = "Line separator";

    /// <summary>
    /// Captions for the keyboard mapping page. Localize loads every field from here through
    /// AssignShortcutsCaption.
    /// </summary>
    public static string KeyboardMappingSchemeCaption = "Keyboard mapping scheme:";
    public static string ShowCommandsCaption = "Show commands containing:";
    public static string ShortcutsCaption = "Shortcut(s) for selected command:";
    public static string UseShortcutCaption = "Use new shortcut in:";
    public static string ShortcutKeysCaption = "Press shortcut key(s):";
    public static string ShortcutCurrentlyUsedCaption = "Shortcut currently used by:";
    public static string SaveSchemeAsCaption = "Save As...";
    public static string DeleteSchemeCaption = "Delete";
    public static string RemoveShortcutCaption = "Remove";
    public static string AssignShortcutsCaption = "Assign";

    #endregion

    #region ErrorWin Strings

    /// <summary>
    /// ErrorCaption has no assignment in Localize and stays English. The messages below it in this
    /// region are loaded.
    /// </summary>
    public static string ErrorCaption = "Error";
    public static string InvalidTypeName = "Invalid Type Name: {0}";
    public static string InvalidPropName = "Invalid Property Name: {0}";
    public static string InvalidTabStop = "Invalid Tab Stops: {0}";
    public static string InvalidMarginColumn = "Invalid Column margins: {0}";
    public static string InvalidReference = "Invalid Object Reference: {0}";
    /// <summary>
    /// Takes two placeholders. Formatting with 10 and 20 gives "Can't create intersecting outline
    /// section. Range :10, 20".
    /// </summary>
    public static string InvalidRange = "Can't create intersecting outline section. Range :{0}, {1}";
    public static string StringNotFound = "The specified text was not found. Text : {0}";
    public static string SearchReachedStartPos = "Find reached the starting point of the search. Text : {0}";
    #endregion

    #region Code Completion strings
    /// <summary>
    /// The same placeholder appears twice, so one argument fills both spots. Formatting with
    /// "EventHandler" gives "new EventHandler(EventHandler);". None of the code completion strings
    /// are loaded by Localize.
    /// </summary>
    public static string InsertDelegateHint = "new {0}({0});";
    /// <summary>
    /// Same pattern as InsertDelegateHint, wrapped in &lt;b&gt; tags with an added instruction.
    /// Formatting with "EventHandler" gives "&lt;b&gt;new EventHandler(EventHandler);&lt;/b&gt;
    /// (Press Tab to insert)".
    /// </summary>
    public static string InsertDelegateExtendedHint = "<b>new {0}({0});</b> (Press Tab to insert)";

    /// <summary>
    /// Formatting with 2 gives "(+ 2 overloads)". GenericTypesOverloads follows the same shape with
    /// its own wording.
    /// </summary>
    public static string MethodOverloads = "(+ {0} overloads)";
    public static string GenericTypesOverloads = "(+ {0} generic overloads)";
    /// <summary>
    /// The value ends with a space after the colon, so text appended to it starts one space after
    /// the label.
    /// </summary>
    public static string CodeSnippetsEditField = "Insert Snippet: ";
    public static string CodeSnippetTooltipHeader = "Shortcut: {0}";
    #endregion

    #region Compiler errors

    /// <summary>
    /// None of the compiler error messages are loaded by Localize, so they stay English under every
    /// UI culture.
    /// </summary>
    public static string ErrNamespaceModifiers = "Namespace elements cannot be explicitly declared as private, protected or protected internal";
    public static string ErrNamespaceModifier = "A namespace declaration cannot have modifiers or attributes";
    public static string ErrNamespaceDeclaration = "A namespace can only contain types and namespace declarations";
    public static string ErrFieldInitializerExpected = "Field initialzer expression expected";
    public static string ErrInterfaceDeclaration = "interfaces can contain properties, methods and events only";
    public static string ErrInterfaceMemberDeclaration = "interface members cannot have a definition";
    public static string ErrFixedPointerDeclaration = "You must provide an initializer in a fixed or using statement declaration";
    public static string ErrInExpected = "in expected";

    public static string ErrSyntax = "Syntax error";
    public static string ErrArglistParameter = "An arglist parameter must be the last parameter in a formal parameter list";
    public static string ErrDefaultParamNotPermitted = "Default parameter specifiers are not permitted";
    public static string ErrArrayParamSpecifier = "Array type specifier, [], must appear before parameter name";
    public static string ErrEndOfFileFound = "End of file found";
    public static string ErrTypeExpected = "Type expected";
    public static string ErrIdentifierExpected = "Identifier expected";
    public static string ErrWhileExpected = "while expected";
    public static string ErrExpected = "expected";
    public static string ErrCantFindDeclaration = "Can't find declaration";
    public static string ErrCatchOrFinallyExpected = "catch or finally expected";
    public static string ErrStackallocExpression = "A stackalloc expression requires [] after type";
    public static string ErrNewExpression = "new expression requires () or [] after type";
    #endregion

    #region Syntax Colors
    /// <summary>
    /// Style keys with lowercase values, several equal to the InternalName fields above. They are
    /// separate fields and Localize never assigns them, so they keep these values even when the
    /// InternalName fields change.
    /// </summary>
    public static string IdentStyle = "idents";
    public static string NumberStyle = "numbers";
    public static string ReswordStyle = "reswords";
    public static string CommentStyle = "comments";
    public static string StringStyle = "strings";
    public static string WhitespaceStyle = "whitespace";
    public static string DirectiveStyle = "directives";
    public static string XmlCommentStyle = "xmlcomments";
    public static string SyntaxErrorStyle = "syntaxerrors";
    public static string SymbolStyle = "symbols";
    /// <summary>
    /// IncludeInternalName, IncludeName and IncludesName are not loaded by Localize. IncludeName
    /// and IncludesName hold the same text as separate fields.
    /// </summary>
    public static string IncludeInternalName = "includes";
    public static string IncludeName = "Includes";
    public static string IncludesName = "Includes";

    /// <summary>
    /// EmptyColor has the same default text as EmptyOption, but only EmptyOption is assigned by
    /// Localize.
    /// </summary>
    public static string EmptyColor = "None";
    #endregion

    #region Menus
    /// <summary>
    /// Default menu captions, loaded by Localize from keys ending in "_DefaultMenu".
    /// </summary>
    public static string MenuUndoCaption = "Undo";
    public static string MenuRedoCaption = "Redo";
    public static string MenuCutCaption = "Cut";
    public static string MenuCopyCaption = "Copy";
    public static string MenuPasteCaption = "Paste";
    public static string MenuDeleteCaption = "Delete";
    public static string MenuSelectAllCaption = "Select All";
    #endregion

    #endregion
  }
}
