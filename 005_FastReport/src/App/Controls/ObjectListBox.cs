/*
 * A list box that lets the user pick one report object of a given type or "none".
 * LoadObjectsOfType fills the items with the integer 0 as a placeholder first, then the matching
 * objects from the root's object tree. OnDrawItem draws each row with an icon and a caption, and
 * SelectedObject turns the current row back into an object. Because the placeholder is not a
 * report object, both drawing and selection treat it as "none".
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using FastReport.Utils;

namespace App.Controls
{
    internal class ObjectListBox : ListBox
    {
        /// <summary>
        /// Gets Selected base.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#pragma warning disable CS1591,1572,1573
        [System.Runtime.CompilerServices.SpecialName]
        public FastReport.Base SelectedObject()
        {
            // Index 0 is the placeholder and -1 means nothing is selected, so both return null.
            if (SelectedIndex > 0)
                return Items[SelectedIndex] as FastReport.Base;
            else
                return null;
        }
#pragma warning restore CS1591,1572,1573

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            FastReport.Base obj = Items[e.Index] as FastReport.Base;
            // Any item that is not a report object, which here means the placeholder 0, gets a
            // fixed resource image instead of its registered icon.
            Image image = obj == null ? Res.GetImage(76) : RegisteredObjects.FindObject(obj).Image;
            e.Graphics.DrawImage(image, e.Bounds.X + 2, e.Bounds.Y + 1);
            // The caption starts 24 pixels in, clear of the icon drawn at 2 pixels. It is centred
            // vertically using the default font height rather than measuring the text.
            using (Brush brush = new SolidBrush(e.ForeColor))
                e.Graphics.DrawString(
                    obj == null ? Res.Get("Misc,None") : obj.Name,
                    e.Font,
                    brush,
                    e.Bounds.X + 24, e.Bounds.Y + (e.Bounds.Height - TextMeasurement.TextMetrics.DefaultFontHeight) / 2);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void LoadObjectsOfType(FastReport.Base root, Type type, object exclude)
        {
            Items.Clear();
            // This placeholder row is drawn as "none", and SelectedObject maps it to null.
            Items.Add(0);
            System.Collections.Generic.IEnumerable<FastReport.Base> allObjects = root.AllObjects;
            foreach (FastReport.Base obj in allObjects)
            {
                // This is a reference comparison, so only that exact instance is skipped.
                if ((object)obj != exclude)
                {
                    // check the type of object
                    if (obj.GetType() == type || obj.GetType().IsSubclassOf(type))
                        Items.Add(obj);
                }
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public ObjectListBox()
        {
            // Rows have a fixed height of 19 pixels and are drawn by OnDrawItem. The control is
            // sized to show 8 rows, which is 152 pixels.
            ItemHeight = 19;
            BorderStyle = BorderStyle.None;
            DrawMode = DrawMode.OwnerDrawFixed;
            Height = 8 * ItemHeight;
        }
    }
}
