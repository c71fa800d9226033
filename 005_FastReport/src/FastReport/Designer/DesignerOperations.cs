/*
 * Moves report objects between the designer and the system clipboard. Copy collects the copyable
 * objects under a private ClipboardParent, temporarily rewrites their positions to absolute page
 * coordinates, serializes that container as a byte array under the "FastReport" format and then
 * restores the original bounds. Paste checks for that format first, then plain text, then an
 * image, and turns whichever it finds into a list of objects. The private Paste then clears
 * clashing names, shifts the group so its top-left corner sits at zero and passes each object and
 * its descendants to the caller's callback. CanPaste caches its clipboard check in two static
 * fields for five seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FastReport.Utils;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Specialized;
using System.IO;
using FastReport.Barcode;
using System.Linq;
using System.ComponentModel;
using FastReport.Format;
using FastReport.TypeConverters;

namespace FastReport.Designer
{
    public static class DesignerOperations
    {
        #region Classes

        /// <summary>
        /// Temporary root that carries the copied objects and the source page type through
        /// serialization; Copy or Deserialize fills Objects.
        /// </summary>
        private class ClipboardParent : Base
        {
            private ObjectCollection objects;
            private Type pageType;

            public ObjectCollection Objects => objects;

            /// <summary>
            /// Builds a new flat list on every read by walking each object in Objects and all its
            /// descendants depth-first; the container itself is left out.
            /// </summary>
            public ObjectCollection AllObjects
            {
                get
                {
                    ObjectCollection list = new ObjectCollection();
                    foreach (Base c in Objects)
                        EnumObjects(c, list);
                    return list;
                }
            }

            public Type PageType
            {
                get { return pageType; }
                set { pageType = value; }
            }

            /// <summary>
            /// Pre-order walk: c is added before its children, and the check skips the container if
            /// it is ever passed in.
            /// </summary>
            private void EnumObjects(Base c, ObjectCollection list)
            {
                if (c != this)
                    list.Add(c);
                foreach (Base child in c.ChildObjects)
                    EnumObjects(child, list);
            }

            /// <summary>
            /// Copy uses this to skip an object that is already in Objects or is a descendant of
            /// one already added, so nested selections are written once; AllObjects is rebuilt on
            /// every call.
            /// </summary>
            public bool Contains(Base obj) => AllObjects.Contains(obj);

            public override void Assign(Base source)
            {
                BaseAssign(source);
            }

            /// <summary>
            /// The page type is written by its short type name, which Deserialize resolves back
            /// through RegisteredObjects.FindType; each object is then written as a child item.
            /// </summary>
            public override void Serialize(FRWriter writer)
            {
                writer.ItemName = Name;
                writer.WriteStr("PageType", pageType.Name);
                foreach (Base child in objects)
                    writer.Write(child);
            }

            /// <summary>
            /// Reads every remaining child item and keeps only those that deserialize to a Base;
            /// any other item is dropped without error.
            /// </summary>
            public override void Deserialize(FRReader reader)
            {
                pageType = RegisteredObjects.FindType(reader.ReadStr("PageType"));
                while (reader.NextItem())
                {
                    if (reader.Read() is Base obj)
                        objects.Add(obj);
                }
            }

            public ClipboardParent()
            {
                objects = new ObjectCollection();
                Name = "ClipboardParent";
            }
        }

        public enum InsertFrom
        {
            NewObject,
            Dictionary,
            Clipboard,
        }

        #endregion Classes

        #region Fields

        /// <summary>
        /// Size given to a TextObject created from clipboard text.
        /// </summary>
        private const int DEFAULT_TEXT_SIZE_WIDTH = 100;
        private const int DEFAULT_TEXT_SIZE_HEIGHT = 20;
        /// <summary>
        /// Environment.TickCount of the last real clipboard check; together with _lastCanPasteValue
        /// it forms the five-second cache that CanPaste reads.
        /// </summary>
        private static int _lastCanPasteCalltime;
        private static bool _lastCanPasteValue;

        #endregion Fields

        #region Public Methods

        /// <summary>
        /// A null collection does nothing. The page type is recorded so that Paste can refuse to
        /// paste onto a different kind of page, and objects without the CanCopy flag are skipped.
        /// </summary>
        public static void Copy(PageBase page, CollectionBase collectionBase)
        {
            if (collectionBase == null)
                return;

            using (ClipboardParent p = new ClipboardParent())
            {
                System.Collections.Hashtable hash = new System.Collections.Hashtable();
                p.PageType = page.GetType();
                foreach (Base c in collectionBase)
                {
                    if (c.HasFlag(Flags.CanCopy) && !p.Contains(c))
                    {
                        // fix absolute coordinates before they are changed
                        if (c is ComponentBase)
                        {
                            // Bounds are saved per object before Left and Top are overwritten with
                            // absolute values, so the clipboard copy holds page positions even for
                            // objects inside bands; design mode is switched off while the write
                            // runs.
                            ComponentBase obj = c as ComponentBase;
                            hash[obj] = obj.Bounds;

                            obj.SetDesigning(false);
                            obj.Left = obj.AbsLeft;
                            obj.Top = obj.AbsTop;
                        }

                        p.Objects.Add(c);
                    }
                }

                // The finally block puts back each saved Bounds and turns design mode on again
                // even if serialization or the clipboard call throws, so the objects in the report
                // keep their positions.
                try
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        using (FRWriter writer = new FRWriter())
                        {
                            writer.SerializeTo = SerializeTo.Clipboard;
                            writer.Write(p);
                            writer.Save(stream);
                            // Stored as a raw byte array; Paste and CheckCanPaste accept the
                            // format only when GetData returns byte[].
                            System.Windows.Forms.Clipboard.SetData("FastReport", stream.ToArray());
                        }
                    }
                }
                finally
                {
                    // revert all absolute coordinates
                    foreach (Base c in p.Objects)
                    {
                        if (c is ComponentBase)
                        {
                            ComponentBase obj = c as ComponentBase;
                            if (hash[obj] != null)
                                obj.Bounds = (RectangleF)hash[obj];
                            obj.SetDesigning(true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Overrides the cached answer without touching the timestamp, so the value stands until
        /// the current five-second window ends and CanPaste checks the clipboard again.
        /// </summary>
        public static void SetCanPaste(bool value)
        {
            _lastCanPasteValue = value;
        }

        /// <summary>
        /// Sets the cache to true when the clipboard holds FastReport bytes, text or an image; any
        /// exception from clipboard access is swallowed and the result is false.
        /// </summary>
        public static void CheckCanPaste()
        {
            try
            {
                if ((System.Windows.Forms.Clipboard.ContainsData("FastReport") && System.Windows.Forms.Clipboard.GetData("FastReport") is byte[])
                    || System.Windows.Forms.Clipboard.ContainsText()
                    )
                {
                    _lastCanPasteValue = true;
                    return;
                }
                if (System.Windows.Forms.Clipboard.ContainsImage())
                {
                    _lastCanPasteValue = true;
                    return;
                }
            }
            catch { }
            _lastCanPasteValue = false;
        }

        /// <summary>
        /// Returns the cached value if fewer than 5000 ms have passed since the last check;
        /// otherwise it records the time and checks again. Example: with checks at 10000 and 12000
        /// ticks, the second reuses the first result, and a call at 15000 checks again.
        /// </summary>
        public static bool CanPaste()
        {
            int val = Environment.TickCount;
            if (val - _lastCanPasteCalltime < 5000)
            {
                return _lastCanPasteValue;
            }
            _lastCanPasteCalltime = val;
            DesignerOperations.CheckCanPaste();
            return _lastCanPasteValue;
        }

        /// <summary>
        /// Returns null when the clipboard has no image. If file-name formats are present, the
        /// first dropped file is loaded from disk; otherwise a PNG stream is used if there is one.
        /// In every other case, including an empty drop list or a PNG entry that is not a
        /// MemoryStream, it falls back to Clipboard.GetImage.
        /// </summary>
        public static Image GetImageFromClipboard()
        {
            if (!System.Windows.Forms.Clipboard.ContainsImage())
                return null;

            string[] formats = Clipboard.GetDataObject().GetFormats();
            if (formats.Contains("FileName") || formats.Contains("FileNameW"))
            {
                StringCollection collection = System.Windows.Forms.Clipboard.GetFileDropList();
                if (collection.Count > 0)
                    return Image.FromFile(collection[0]);
            }
            else if (formats.Contains("PNG"))
            {
                MemoryStream ms = System.Windows.Forms.Clipboard.GetData("PNG") as MemoryStream;
                if (ms != null)
                    return Image.FromStream(ms);
            }
            return System.Windows.Forms.Clipboard.GetImage();
        }

        /// <summary>
        /// Called once per pasted object: object_parent is null for top-level objects and is the
        /// pasted container for its descendants; Paste ignores the returned bool.
        /// </summary>
        public delegate bool InsertNewObjectCallback(PageBase page_base, IParent object_parent, Base base_object);

        /// <summary>
        /// Only one source is used, in this order: serialized report objects, then text, then an
        /// image. Text becomes a 100 by 20 TextObject, and an image becomes a PictureObject sized
        /// to the image's width and height.
        /// </summary>
        public static void Paste(PageBase page, InsertNewObjectCallback callback)
        {
            if (System.Windows.Forms.Clipboard.ContainsData("FastReport") &&
                System.Windows.Forms.Clipboard.GetData("FastReport") is Byte[] data)
            {
                using (ClipboardParent p = new ClipboardParent())
                {
                    using (MemoryStream stream = new MemoryStream(data))
                    {
                        using (FRReader reader = new FRReader(null))
                        {
                            reader.DeserializeFrom = SerializeTo.Clipboard;
                            reader.Load(stream);
                            reader.Read(p);

                            // paste only to page that has the same type
                            if (page.GetType() != p.PageType)
                                return;

                            // The objects still carry the absolute coordinates written by Copy;
                            // the private Paste shifts them.
                            Paste(page, p.Objects, InsertFrom.Clipboard, callback);
                        }
                    }
                }
            }
            else if (System.Windows.Forms.Clipboard.ContainsText())
            {
                ObjectCollection list = new ObjectCollection();
                TextObject textObject = new TextObject();
                textObject.Width = DEFAULT_TEXT_SIZE_WIDTH;
                textObject.Height = DEFAULT_TEXT_SIZE_HEIGHT;
                textObject.Text = System.Windows.Forms.Clipboard.GetText();
                list.Add(textObject);
                DesignerOperations.Paste(page, list, InsertFrom.NewObject, callback);
            }
            else if (System.Windows.Forms.Clipboard.ContainsImage())
            {
                ObjectCollection list = new ObjectCollection();
                PictureObject pictObj = new PictureObject();
                Image image = DesignerOperations.GetImageFromClipboard();
                pictObj.Image = image;
                pictObj.Width = image.Width;
                pictObj.Height = image.Height;
                list.Add(pictObj);
                DesignerOperations.Paste(page, list, InsertFrom.NewObject, callback);
            }
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// page.Report must be set, because both the name lookup and SetParent rely on it. The
        /// first pass gathers names and the minimum position; the second sets each object's parent,
        /// names it, shifts it and reports it.
        /// </summary>
        private static void Paste(PageBase page, ObjectCollection list, InsertFrom source, InsertNewObjectCallback callback)
        {
            // Names already used in the report go into a hashtable used only as a set; a pasted
            // object or descendant whose name clashes gets an empty name and is renamed in the
            // second pass.
            ObjectCollection existingObjects = page.Report.AllNamedObjects;
            Hashtable names = new Hashtable();
            foreach (Base c in existingObjects)
                names[c.Name] = 0;

            // Minimum Left and Top over top-level components only; if the list holds no
            // ComponentBase these stay at MaxValue but are never applied.
            float minLeft = float.MaxValue;
            float minTop = float.MaxValue;

            // add all pasted objects to the page collection, and clear name properties
            foreach (Base c in list)
            {
                // calc minimum x and y
                if (c is ComponentBase)
                {
                    ComponentBase obj = (ComponentBase)c;
                    if (obj.Left < minLeft)
                        minLeft = obj.Left;
                    if (obj.Top < minTop)
                        minTop = obj.Top;
                }

                // Pasted objects are added to this list so that FastNameCreator sees them too and
                // new names never repeat names kept from the clipboard.
                existingObjects.Add(c);

                if (names.ContainsKey(c.Name))
                    c.Name = "";

                if (c is IParent)
                {
                    foreach (Base child in c.AllObjects)
                    {
                        existingObjects.Add(child);
                        if (names.ContainsKey(child.Name))
                            child.Name = "";
                    }
                }
            }

            FastNameCreator creator = new FastNameCreator(existingObjects);

            foreach (Base c in list)
            {
                c.Parent = page; // a call to SetParent() needs the Page.Report, so init it first

                // create names for objects with empty names
                if (c.Name == "")
                    creator.CreateUniqueName(c);

                if (c is ComponentBase)
                {
                    ComponentBase obj = (ComponentBase)c;
                    // Shifts the group so its leftmost and topmost edges become zero while keeping
                    // the spacing between objects. Example: objects at (50,30) and (80,10) give
                    // minLeft 50 and minTop 10, so they land at (0,20) and (30,0).
                    obj.Left -= minLeft;
                    obj.Top -= minTop;
                }

                // raise events and add objects
                callback(page, null, c);

                if (c is ComponentBase)
                {
                    ComponentBase obj = (ComponentBase)c;
                    // Done after the callback, so the callback still sees the GroupIndex carried
                    // over from the clipboard.
                    obj.GroupIndex = 0;
                }

                // add child objects
                if (c is IParent)
                {
                    // Descendants are not shifted; they keep positions relative to their pasted
                    // parent, which is passed to the callback with each of them.
                    foreach (Base child in c.AllObjects)
                    {
                        // create names for objects with empty names
                        if (child.Name == "")
                            creator.CreateUniqueName(child);
                        callback(page, (IParent)c, child);
                    }
                }
            }
        }

        #endregion Private Methods
    }
}
