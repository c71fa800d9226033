/*
 * Declares the handler signature for events that pass a PopupCancelEventArgs.
 */
namespace FastReport.Controls
{
    delegate void PopupCancelEventHandler(object sender, PopupCancelEventArgs e);
}
