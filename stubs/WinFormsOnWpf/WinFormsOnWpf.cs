// Stand-in for the layer that shows Windows Forms controls in WPF windows, as the WPF host of the
// designer control uses it: a control's WPF visual (the control in a WindowsFormsHost, one per
// control) and the rescaler that lets the control follow the window's screen resolution.
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms.Integration;
using WpfControl = System.Windows.Controls.Control;

namespace System.Windows
{
    public static class WindowsFormsVisuals
    {
        private static readonly ConditionalWeakTable<Forms.Control, WpfControl> visuals = new ConditionalWeakTable<Forms.Control, WpfControl>();

        extension(Forms.Control control)
        {
            /// <summary>The WPF visual that shows the control.</summary>
            public WpfControl control => visuals.GetValue(control, c => new Controls.ContentControl { Content = new WindowsFormsHost { Child = c } });
        }
    }
}

namespace System.Windows.Forms
{
    public static class DpiRescaler
    {
        /// <summary>Rescales a control shown in a window when the window's resolution changes, then calls back.</summary>
        public static void Install(Window window, Control control, FrameworkElement host, System.Windows.DpiChangedEventHandler changed)
        {
            window.DpiChanged += (s, e) =>
            {
                float factor = (float)(e.NewDpi.DpiScaleX / e.OldDpi.DpiScaleX);
                control.Scale(new SizeF(factor, factor));
                changed(host, e);
            };
        }
    }
}
