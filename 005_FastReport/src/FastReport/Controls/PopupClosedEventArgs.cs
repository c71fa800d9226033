/*
 * Declares the handler signature for events that pass a PopupClosedEventArgs.
 */
namespace FastReport.Controls
{
    delegate void PopupClosedEventHandler(object sender, PopupClosedEventArgs e);
}
