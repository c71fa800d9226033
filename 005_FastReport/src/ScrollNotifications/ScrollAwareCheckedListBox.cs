/*
 * Raises VerticalScroll or HorizontalScroll when the list box receives a vertical or horizontal
 * scroll message. The message's wParam is split into two parts: the low 16 bits are mapped to a
 * ScrollEventType through a fixed table, and the high 16 bits become the new position.
 */
using System.Windows.Forms;

namespace ScrollNotifications
{
    class ScrollAwareCheckedListBox : CheckedListBox
    {
        const int WM_HSCROLL = 0x0114;
        const int WM_VSCROLL = 0x0115;
        public event ScrollEventHandler VerticalScroll;
        public event ScrollEventHandler HorizontalScroll;
        /// <summary>
        /// Array order follows the scroll codes 0 to 8, so a code can index the table directly.
        /// </summary>
        static ScrollEventType[] lookup = new ScrollEventType[] { ScrollEventType.SmallDecrement, ScrollEventType.SmallIncrement, ScrollEventType.LargeDecrement, ScrollEventType.LargeIncrement, ScrollEventType.ThumbPosition, ScrollEventType.ThumbTrack, ScrollEventType.First, ScrollEventType.Last, ScrollEventType.EndScroll };

        protected override void WndProc(ref Message m)
        {
            // Default processing runs first, so handlers are raised only after the list box has
            // handled the message.
            base.WndProc(ref m);
            uint wParam;
            if (m.Msg == WM_HSCROLL)
            {
                if (HorizontalScroll != null)
                {
                    wParam = (uint)m.WParam.ToInt32();
                    // For example, a wParam of 0x00050004 gives code 4 (ThumbPosition) and a new
                    // value of 5.
                    HorizontalScroll(this, new ScrollEventArgs(ToScrollEventType(wParam & 65535), (int)(wParam >> 16)));
                }
            }
            else if (m.Msg == WM_VSCROLL && VerticalScroll != null)
            {
                wParam = (uint)m.WParam.ToInt32();
                VerticalScroll(this, new ScrollEventArgs(ToScrollEventType(wParam & 65535), (int)(wParam >> 16)));
            }
        }

        ScrollEventType ToScrollEventType(uint value)
        {
            // Codes of 9 or more fall back to EndScroll.
            if (value < lookup.Length)
                return lookup[value];
            return ScrollEventType.EndScroll;
        }
    }
}
