/*
 * Names the trigger that opened completion: none, dot, Ctrl+Space or equals.
 */
namespace FastReport.Design.PageDesigners.Code
{
  internal enum CompletionAction
  {
    None,
    DotEntered,
    CtrlSpacePressed,
    EqualEntered
  }
}
