using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Cloud.Tests
{
    /// <summary>Reaches the browser's and dialogs' private handlers, and answers the message boxes the code shows.</summary>
    internal static class Ui
    {
        private const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;

        public static T Field<T>(object o, string name) => (T)o.GetType().GetField(name, All).GetValue(o);

        public static object Call(object o, string name, params object[] args) => o.GetType().GetMethod(name, All).Invoke(o, args);

        public static object CallStatic(Type t, string name, params object[] args) => t.GetMethod(name, All).Invoke(null, args);

        /// <summary>Runs an action that shows message boxes; each box is answered with the button of that text. Returns the boxes' texts.</summary>
        public static string Answering(string button, Action action)
        {
            string texts = "";
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToArray())
                {
                    // the box's text and caption (the toolkit may keep the text in a field of the box)
                    texts += string.Join(" ", f.GetType().GetFields(All).Where(x => x.FieldType == typeof(string)).Select(x => x.GetValue(f))) + " " + f.Text + "\n";
                    Button b = f.Controls.OfType<Button>().FirstOrDefault(x => x.Text.Replace("&", "") == button);
                    if (b != null)
                        b.PerformClick();
                    else
                        f.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return texts;
        }
    }
}
