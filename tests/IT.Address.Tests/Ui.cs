using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace IT.Address.Tests
{
    /// <summary> Finds controls by their designer names and acts on them as a user would. </summary>
    internal static class Ui
    {
        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        public static void Click(Control root, string button)
        {
            Find<Button>(root, button).PerformClick();
            Application.DoEvents();
        }

        public static void PressEnter(Control c)
        {
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(c, new object[] { new KeyEventArgs(Keys.Return) });
        }

        public static void Select<T>(ListBox list, System.Func<T, bool> which)
        {
            list.SelectedItem = list.Items.Cast<T>().Single(which);
        }

        /// <summary>
        /// When the next dialog of type TForm is open, acts on it, then clicks its btn_Ok once that
        /// is enabled; closes it when Ok stays disabled for two seconds.
        /// </summary>
        public static void OnDialog<TForm>(System.Action<TForm> act) where TForm : Form
        {
            var timer = new Timer { Interval = 50 };
            int ticks = 0;
            TForm f = null;
            timer.Tick += (s, e) =>
            {
                if (f == null)
                {
                    f = Application.OpenForms.OfType<TForm>().FirstOrDefault(i => i.Visible);
                    if (f != null)
                        act(f);
                    return;
                }
                var ok = Find<Button>(f, "btn_Ok");
                if (ok.Enabled || ++ticks > 40)
                {
                    timer.Dispose();
                    if (ok.Enabled)
                        ok.PerformClick();
                    else
                        f.Close();
                }
            };
            timer.Start();
        }
    }
}
