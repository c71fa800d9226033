/*
 * Runs a step-by-step area lookup. A text search loads the matching areas from the data adapter,
 * and the top-level regions among them are listed. Choosing a region builds a tree of everything
 * found beneath it and lists its districts, and Areas_GetString returns the entries under the
 * chosen region or district, each labelled with its ancestors' names. Results are kept in
 * properties and announced by events, so listeners read the properties after each event.
 * Obl_Select depends on FoundAreas from an earlier Areas_Find. Reset clears the search and region
 * state but leaves Area_Selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using IT.Address.Common;
using IT.Logger;
using IT.Server;
using System.Threading;
using System.Windows.Forms;
using IT.Address.Common.DTO;

namespace IT.Address
{
    internal class AreaManager : Disposable, ILogger
    {
        /// <summary>
        /// Codes compared with ID_RF_AREA_TYPE by casting. Elsewhere the district code is written
        /// as the literal 3, which equals район.
        /// </summary>
        private enum Area_Type
        {
            страна = 1,
            область = 2,
            район = 3,
            автононом_республика = 9,
            край = 12,
        }

        /// <summary>
        /// Raised after a search, after each region or district choice, and on every Obl_Select
        /// with a region.
        /// </summary>
        public event EventHandler Areas_Ready;
        public event EventHandler Obl_Ready;
        public event EventHandler Rayon_Ready;
        public event EventHandler Area_Ready;

        public int IdAreaRoot { get; private set; }
        public IAddressDataAdapter DA { get; private set; }

        public RF_AREA_TYPE[] Area_Types
        {
            // The type list is kept in the static RF_AREAS.Area_Types, so it is fetched once and
            // then shared by every manager.
            get { return RF_AREAS.Area_Types ?? (RF_AREAS.Area_Types = DA.Get_AreaTypes().ToArray()); }
        }

        public string Area_TextFind { get; private set; }
        public RF_AREAS[] FoundAreas { get; private set; }
        public RF_AREAS Area_Selected { get; private set; }

        public RF_AREAS[] Obl_List { get; private set; }
        internal TreeNode<RF_AREAS> Obl_Node { get; private set; }

        public RF_AREAS[] Rayon_List { get; private set; }
        public RF_AREAS Rayon_Selected { get; private set; }


        public AreaManager(IAddressDataAdapter da, int idAreaRoot)
        {
            Requires.NotNull(da, "da");
            DA = da;
            IdAreaRoot = idAreaRoot;

            // The property is read only for its side effect of filling the shared type cache while
            // DA is set.
            var area_types = Area_Types;
        }
            
        

        /// <summary>
        /// Disposes the adapter and clears DA, so any later call that uses DA fails.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (DA != null)
                {
                    DA.Dispose();
                    DA = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Virtual so that StreetManager can clear its own state as well.
        /// </summary>
        public virtual void Reset()
        {
            this.Debug("Reset()");
            try
            {
                Area_TextFind = null;
                FoundAreas = null;

                Obl_Node = null;
                Obl_List = null;

                Rayon_List = null;
                Rayon_Selected = null;
            }
            catch (Exception ex)
            {
                this.Error(ex, "Reset()");
                throw;
            }
        }

        public void Areas_Find_Async(string search)
        {
            // Areas_Find runs on a pool thread, so its events reach listeners on that worker
            // thread and not on the caller's.
            ThreadPool.QueueUserWorkItem(o =>
                {
                    Areas_Find(search);
                });
            
        }

        public void Areas_Find(string search)
        {
            this.Debug("Areas_Find()");
            // The -1 progress with a message marks the start. The finally block always resets
            // progress to 0, even after an error or an empty search.
            FactoryHelper.Def.OnStateChanged(-1, "Получение списка населенных пунктов ...", this);
            try
            {
                Area_TextFind = search;
                // A null or empty search only records the text and keeps the previous results and
                // lists.
                if (!string.IsNullOrEmpty(search))
                {
                    // очистить выбранную область
                    Obl_Select(null);

                    // The search is limited to the subtree under IdAreaRoot.
                    FoundAreas = DA.Get_AreaTree(Area_TextFind, IdAreaRoot).ToArray();
                    Application.DoEvents();

                    OnAreas_Ready();
                    Application.DoEvents();

                    // Lists regions first, then krai, then autonomous republics, each group sorted
                    // by name. Union keeps the first occurrence and drops duplicates, so the group
                    // order holds. Example: found [район A, область Б, край В, область А] gives
                    // [область А, область Б, край В].
                    Obl_List = FoundAreas.Where(i => i != null && (Area_Type)i.ID_RF_AREA_TYPE == Area_Type.область)
                        .OrderBy(i => i.NAME)
                        .Union(FoundAreas.Where(i => i != null && (Area_Type)i.ID_RF_AREA_TYPE == Area_Type.край)
                            .OrderBy(i => i.NAME))
                        .Union(FoundAreas.Where(i => i != null && (Area_Type)i.ID_RF_AREA_TYPE == Area_Type.автононом_республика)
                            .OrderBy(i => i.NAME))
                        .ToArray();
                    Application.DoEvents();

                    OnObl_Ready();
                    Application.DoEvents();
                }
            }
            catch(Exception ex)
            {
                // Errors are logged and swallowed here, while the select methods log and rethrow.
                this.Error(ex, "Areas_Find()");
            }
            finally
            {
                FactoryHelper.Def.OnStateChanged(0);
            }
        }

        public void Obl_Select(RF_AREAS item)
        {
            this.Debug("Obl_Select()");
            try
            {
                // A null item clears only the tree. Rayon_List and Rayon_Selected keep their old
                // values.
                if (item == null)
                {
                    Obl_Node = null;
                }
                else
                {
                    // The chosen region becomes a parentless root, and every found area that
                    // chains up to it by PARENT is attached under it.
                    Obl_Node = new TreeNode<RF_AREAS>(null, item);
                    Fill_TreeNode(Obl_Node, FoundAreas);
                    OnAreas_Ready();

                    // Districts are taken from the whole region tree. Rayon_Selected is cleared
                    // because the previous district may belong to another region.
                    Rayon_List = Obl_Node.FindListNode(i => i.Value.ID_RF_AREA_TYPE == 3)
                        .Select(i => i.Value)
                        .OrderBy(i => i.NAME)
                        .ToArray();

                    Rayon_Selected = null;
                    OnRayon_Ready();
                }
            }
            catch (Exception ex)
            {
                this.Error(ex, "Obl_Select()");
                throw;
            }
        }

        public void Rayon_Select(RF_AREAS item)
        {
            this.Debug("Rayon_Select()");
            try
            {
                // Null means the whole region. The Areas_Ready event tells listeners to ask
                // Areas_GetString again with the new filter.
                Rayon_Selected = item;
                OnAreas_Ready();
            }
            catch (Exception ex)
            {
                this.Error(ex, "Rayon_Select()");
                throw;
            }
        }

        /// <summary>
        /// Получить строки ФИАСа на основе выбраного валидного узла
        /// </summary>
        /// <returns></returns>
        public RF_AREAS[] Areas_GetString()
        {
            this.Debug("Get_Areas()");
            try
            {
                // Вернуть пустые значения, если запрос не был проведен
                if (FoundAreas != null && FoundAreas.Length > 0)
                {
                    var res = new List<RF_AREAS>();

                    // при пустой выборке
                    if (Obl_Node == null)
                    {
                        // With no region chosen, each found area that has a KOATUU is labelled by
                        // following PARENT links inside FoundAreas. The walk stops at a country or
                        // at a parent missing from the results. Example: village V, district X,
                        // region Y, country Z gives "V, X , Y , Z ", because each part is
                        // formatted as ", {0} ".
                        foreach (var found in FoundAreas.Where(i => !string.IsNullOrEmpty(i.KOATUU)).OrderBy(i => i.NAME))
                        {
                            var n = found.ToString();
                            for (var p = found; p.ID_RF_AREA_TYPE != (int)Area_Type.страна; )
                            {
                                var area = FoundAreas.FirstOrDefault(i=>i.ID == p.PARENT);
                                if (area == null) break;

                                n += string.Format(", {0} ", area);
                                p = area;
                            }

                            // The label is written into a new RF_AREAS filled by ClonePropertyTo,
                            // not into the FoundAreas entry.
                            var res_area = new RF_AREAS();
                            found.ClonePropertyTo(res_area);
                            res_area.NAME_RUS = n;
                            
                            res.Add(res_area);
                        }
                    }
                    else
                    {
                        // The start node is the chosen district if there is one, otherwise the
                        // region root.
                        var node = GetFilteredNode();
                        if (node != null)
                        {
                            foreach (var found in node.FindListNode(i=>i != null && !string.IsNullOrEmpty(i.Value.KOATUU)).OrderBy(i=>i.Value.NAME))
                            {
                                var n = found.Value.ToString();
                                // The walk climbs to the node just below the start node, so the
                                // region or district itself stays out of the label. Example: start
                                // D, village V under settlement S under D gives "V, S ". If V sits
                                // directly under D, the label is just V.
                                for (var p = found; p.Parent != node; )
                                {
                                    p = p.Parent;
                                    if (p == null) break;

                                    n += string.Format(", {0} ", p.Value);
                                }

                                var res_area = new RF_AREAS();
                                found.Value.ClonePropertyTo(res_area);
                                res_area.NAME_RUS = n;

                                res.Add(res_area);
                            }
                        }
                    }

                    // The result is sorted by NAME, not by the built label.
                    return res.OrderBy(i => i.NAME).ToArray();
                }
            }
            catch (Exception ex)
            {
                this.Error(ex, "Get_Areas()");
            }
            // Null is returned when no search has found anything and after a logged error. An
            // empty array means that nothing under the filter had a KOATUU.
            return null;
        }

        public void Area_Select(RF_AREAS item)
        {
            this.Debug("Area_Select()");
            try
            {
                // The search text is filled from the item's name only if no text was set yet.
                // Area_Ready is what StreetManager uses to reload streets.
                Area_Selected = item;
                if (String.IsNullOrEmpty(Area_TextFind))
                    Area_TextFind = item.NAME;
                OnArea_Ready();
            }
            catch (Exception ex)
            {
                this.Error(ex, "Area_Select()");
                throw;
            }
        }

        public bool Area_Update(ref RF_AREAS item)
        {
            this.Debug("Area_Update()");
            try
            {
                // Passed by ref so the adapter can hand the caller back a different RF_AREAS
                // reference.
                return DA.Set_Area(ref item);
            }
            catch(Exception ex)
            {
                this.Error(ex, "Area_Update()");
                throw;
            }
        }

        /// <summary>
        /// Handlers run synchronously on the thread that raised the change.
        /// </summary>
        protected virtual void OnAreas_Ready()
        {
            if (Areas_Ready != null)
                Areas_Ready(this, new EventArgs());
        }
        protected virtual void OnObl_Ready()
        {
            if (Obl_Ready != null)
                Obl_Ready(this, new EventArgs());
        }
        protected virtual void OnRayon_Ready()
        {
            if (Rayon_Ready != null)
                Rayon_Ready(this, new EventArgs());
        }
        protected virtual void OnArea_Ready()
        {
            if (Area_Ready != null)
                Area_Ready(this, new EventArgs());
        }

        /// <summary>
        /// Depth-first. Each call scans the whole list for children of its node, so building a tree
        /// costs about nodes × list size. Errors are logged and the partly built tree is kept.
        /// </summary>
        private void Fill_TreeNode(TreeNode<RF_AREAS> node, IEnumerable<RF_AREAS> list)
        {
            this.Debug("Fill_TreeNode()");
            try
            {
                if (node.Value != null)
                    foreach (var area in list.Where(i => node.Value.ID == i.PARENT))
                    {
                        var e = node.Add(area);
                        Fill_TreeNode(e, list);
                    }
            }
            catch (Exception ex)
            {
                this.Error(ex, "Fill_TreeNode()");
            }
        }

        private TreeNode<RF_AREAS> GetFilteredNode()
        {
            this.Debug("GetFilteredNode()");
            try
            {
                // The comparison is by reference (both sides cast to object), so only the very
                // instance taken from Rayon_List matches. If it is not in the tree, null comes
                // back and Areas_GetString returns an empty array.
                if (Rayon_Selected != null)
                    return Obl_Node.Find(i => i.Value.ID_RF_AREA_TYPE == 3 && (object)i.Value == (object)Rayon_Selected);

                return Obl_Node;
            }
            catch (Exception ex)
            {
                this.Error(ex, "GetFilteredNode()");
            }
            return null;
        }
    }
}
