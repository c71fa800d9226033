/*
 * Declares a delegate type whose handlers take a sender object and a ChangeEventArgs.
 */
using System.Windows.Forms;
using Io15ZtWXmJbM2PQBGZo;

namespace EventHandlers
{
    internal delegate void DataChangedHandler(object sender, ChangeEventArgs e);
}
