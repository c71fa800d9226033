// Stand-in for the missing report designer: the base of tool windows, and the properties and
// messages windows. The designer shows each tool window on a tab beside the document.
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace FastReport.Design.ToolWindows
{
    public abstract class ToolWindowBase : IDesignerPlugin
    {
        protected ToolWindowBase(Designer designer)
        {
            Designer = designer;
            ParentControl = new Panel();
        }

        public Designer Designer { get; }

        /// <summary>The control the window's own controls go on.</summary>
        public Control ParentControl { get; }

        public string Name { get; set; } = "";
        public string Text { get; set; } = "";
        public Image Image { get; set; }

        /// <summary>Brings the window to the front.</summary>
        public void Show() => Designer.ShowToolWindow(this);

        public virtual void SelectionChanged() { }
        public virtual void UpdateContent() { }
        public virtual void Lock() { }
        public virtual void Unlock() { }
        public virtual void Localize() { }
        public virtual void UpdateUIStyle() { }
        public virtual void UpdateDpiDependencies() { }
        public virtual void SaveState() { }
        public virtual void RestoreState() { }
    }

    /// <summary>Shows and edits the properties of the selected objects.</summary>
    public class PropertiesWindow : ToolWindowBase
    {
        private readonly PropertyGrid grid = new PropertyGrid { Dock = DockStyle.Fill };

        public PropertiesWindow(Designer designer) : base(designer)
        {
            Name = "PropertiesWindow";
            Text = "Properties";
            grid.PropertyValueChanged += (s, e) => Designer.SetModified(this, "Change");
            ParentControl.Controls.Add(grid);
        }

        /// <summary>Set while the report is written, so that the grid does not react to it.</summary>
        public bool Saving { get; set; }

        /// <summary>The objects the grid shows.</summary>
        public object[] SelectedObjects => grid.SelectedObjects;

        public override void SelectionChanged()
        {
            if (!Saving)
                grid.SelectedObjects = Designer.SelectedObjects.Cast<object>().ToArray();
        }

        public override void UpdateContent()
        {
            if (!Saving)
                grid.Refresh();
        }

        /// <summary>Shows no object until the selection changes again.</summary>
        public void ClearShow() => grid.SelectedObject = null;
    }

    /// <summary>Lists the messages of report preparation and validation.</summary>
    public class MessagesWindow : ToolWindowBase
    {
        private readonly ListBox list = new ListBox { Dock = DockStyle.Fill };

        public MessagesWindow(Designer designer) : base(designer)
        {
            Name = "MessagesWindow";
            Text = "Messages";
            ParentControl.Controls.Add(list);
        }

        /// <summary>The messages shown, in order.</summary>
        public string[] Messages => list.Items.Cast<string>().ToArray();

        public void ClearMessages() => list.Items.Clear();

        /// <summary>Adds a message about an object; an error is marked as one.</summary>
        public void AddMessage(string text, string objectName, bool isError) =>
            list.Items.Add((isError ? "Error: " : "") + text);
    }
}
