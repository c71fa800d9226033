/*
 * A CheckedListBox that raises separate horizontal and vertical scroll events after the base
 * control has handled each native scroll message. WndProc passes every message to the base first;
 * for the two scroll message codes it splits WParam into a low-word scroll code and a high-word
 * position, and raises the matching event with a ScrollEventArgs. The static table turns scroll
 * codes 0 to 8 into ScrollEventType values, and any other code becomes EndScroll.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace App.Controls.ScrollAware
{
	internal class ScrollAwareCheckedListBox : CheckedListBox
	{
		private const int WM_HSCROLL = 276;

		private const int WM_VSCROLL = 277;

		private ScrollEventHandler horizontalScroll;

		private ScrollEventHandler verticalScroll;

		private static ScrollEventType[] scrollEventTypes;

		static ScrollAwareCheckedListBox()
		{
			// The array order matters because the index is the native scroll code, so code 4 maps
			// to ThumbPosition and code 8 maps to EndScroll.
			scrollEventTypes = new ScrollEventType[9]
			{
				ScrollEventType.SmallDecrement,
				ScrollEventType.SmallIncrement,
				ScrollEventType.LargeDecrement,
				ScrollEventType.LargeIncrement,
				ScrollEventType.ThumbPosition,
				ScrollEventType.ThumbTrack,
				ScrollEventType.First,
				ScrollEventType.Last,
				ScrollEventType.EndScroll
			};
		}

		public event ScrollEventHandler HorizontalScroll
		{
			// The synchronized accessors lock on the instance while they combine or remove
			// handlers, so concurrent subscriptions don't lose each other.
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.horizontalScroll = (ScrollEventHandler)Delegate.Combine(this.horizontalScroll, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.horizontalScroll = (ScrollEventHandler)Delegate.Remove(this.horizontalScroll, value);
			}
		}

		public event ScrollEventHandler VerticalScroll
		{
			[MethodImpl(MethodImplOptions.Synchronized)]
			add
			{
				this.verticalScroll = (ScrollEventHandler)Delegate.Combine(this.verticalScroll, value);
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			remove
			{
				this.verticalScroll = (ScrollEventHandler)Delegate.Remove(this.verticalScroll, value);
			}
		}

		protected override void WndProc(ref Message m)
		{
			// The base handles the message before the event fires, so handlers see the control
			// after it has scrolled.
			base.WndProc(ref m);
			if (m.Msg == WM_HSCROLL)
			{
				if (this.horizontalScroll != null)
				{
					IntPtr wParam = m.WParam;
					// For example, a WParam of 0x00300005 gives scroll code 5 (ThumbTrack) and
					// position 0x30, which is 48.
					uint num = (uint)wParam.ToInt32();
					this.horizontalScroll(this, new ScrollEventArgs(this.ToScrollEventType(num & 0xFFFF), (int)(num >> 16)));
				}
			}
			else if (m.Msg == WM_VSCROLL && this.verticalScroll != null)
			{
				uint num2 = (uint)m.WParam.ToInt32();
				this.verticalScroll(this, new ScrollEventArgs(this.ToScrollEventType(num2 & 0xFFFF), (int)(num2 >> 16)));
			}
		}

		private ScrollEventType ToScrollEventType(uint code)
		{
			// Codes 9 and above fall back to EndScroll rather than indexing past the end of the
			// table.
			if (code < (ulong)scrollEventTypes.Length)
			{
				return scrollEventTypes[code];
			}
			return ScrollEventType.EndScroll;
		}
	}
}
