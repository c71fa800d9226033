/*
 * Carries to DoCodeCompletion the popup's item list to fill, the dotted text read before the
 * caret, and the action that triggered completion.
 */
using System;
using System.Collections.Generic;

namespace FastReport.Design.PageDesigners.Code
{
  internal class CompletionEventArgs : EventArgs
  {
    public IList<ICSharpCode.AvalonEdit.CodeCompletion.ICompletionData> CompletionData { get; }

    public string Text { get; }

    public CompletionAction Action { get; }

    public CompletionEventArgs(IList<ICSharpCode.AvalonEdit.CodeCompletion.ICompletionData> completionData,
      string text, CompletionAction action)
    {
      CompletionData = completionData;
      Text = text;
      Action = action;
    }
  }

}
