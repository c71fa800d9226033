/*
 * Wraps MessageBox.Show so callers pass only the message: each helper fixes the icon and takes its
 * caption from Res, and ShowConfirm lets the caller choose the buttons and returns the one
 * pressed.
 */
using System.Windows.Forms;
using FastReport.Utils;
using FastReport;

namespace Dialogs
{
    static class MessageBoxService
    {
        public static void ShowError(string message)
        {
            MessageBox.Show(message, Res.Get(StringDecoder.hu("")), MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult ShowConfirm(string message, MessageBoxButtons buttons)
        {
            return MessageBox.Show(message, Res.Get(StringDecoder.hu("")), buttons, MessageBoxIcon.Question);
        }

        public static void ShowInfo(string message)
        {
            MessageBox.Show(message, Res.Get(StringDecoder.hu("TQBlAHMAcwBhAGcAZQBzACwASQBuAGYAbwByAG0AYQB0AGkAbwBuAA==")), MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
