// Stand-in for the missing report designer: where its dialogs keep their place on the screen
// (the settings item Forms/<form name>), and whether they are laid out right to left.
using System.Drawing;
using System.Windows.Forms;

namespace FastReport.Utils
{
    public static partial class Config
    {
        /// <summary>Whether the designer's windows are laid out right to left.</summary>
        public static bool RightToLeft { get; set; }

        /// <summary>Remembers a form's place and size.</summary>
        public static void SaveFormState(Form form)
        {
            XmlItem item = Root.FindItem("Forms").FindItem(form.Name);
            item.SetProp("Left", form.Left.ToString());
            item.SetProp("Top", form.Top.ToString());
            item.SetProp("Width", form.Width.ToString());
            item.SetProp("Height", form.Height.ToString());
        }

        /// <summary>Puts a form where it was last, when it has been saved before and is still on a screen.</summary>
        public static void RestoreFormState(Form form)
        {
            XmlItem item = Root.FindItem("Forms").FindItem(form.Name);
            if (!int.TryParse(item.GetProp("Left"), out int left) || !int.TryParse(item.GetProp("Top"), out int top) ||
                !int.TryParse(item.GetProp("Width"), out int width) || !int.TryParse(item.GetProp("Height"), out int height))
                return;
            Rectangle bounds = new Rectangle(left, top, width, height);
            if (!Screen.GetWorkingArea(bounds).IntersectsWith(bounds))
                return;
            form.StartPosition = FormStartPosition.Manual;
            form.Bounds = form.FormBorderStyle == FormBorderStyle.Sizable || form.FormBorderStyle == FormBorderStyle.SizableToolWindow
                ? bounds : new Rectangle(bounds.Location, form.Size);
        }
    }

    /// <summary>The designer's pictures by name; the pictures are not here: each is a blank placeholder.</summary>
    public static partial class ResourceLoader
    {
        public static Bitmap GetBitmap(string name) => new Bitmap(16, 16);
    }
}
