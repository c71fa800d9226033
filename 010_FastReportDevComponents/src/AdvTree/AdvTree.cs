/*
 * Handles mouse input and selection for the tree control. Fields such as _ColumnResize,
 * _ColumnReorder and _MouseDownColumnHeader hold a header gesture in progress: OnMouseMove widens
 * the column live or moves the drop marker while one is set, and OnMouseUp commits the result and
 * clears them. Resize-edge double-clicks are detected by timing two mouse ups, and the resulting
 * timestamps let OnDoubleClick drop the second click. SelectNode drives single and multi selection
 * and raises the related events in a fixed order. SetMouseOverNode and SetMouseOverCell track
 * hover state and report whether a repaint is needed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FastReport.DevComponents.AdvTree.Display;
using FastReport.DevComponents.AdvTree.Interop;
using FastReport.DevComponents.DotNetBar;

namespace FastReport.DevComponents.AdvTree
{
	public partial class AdvTree : ScrollableControl, INodeNotify, ISupportInitialize
	{
		#region Events
		/// <summary>
		/// Raises ColumnResized with the column header, not the tree, as sender. The delegate is
		/// copied to a local first so an unsubscribe between the null check and the call cannot
		/// cause a null call.
		/// </summary>
		protected virtual void OnColumnResized(ColumnHeader header, EventArgs e)
		{
			EventHandler h = ColumnResized;
			if(h != null)
				h(header, e);
		}
		
	    /// <summary>
	    /// Raises ColumnMoved with the tree as sender; the args carry the moved column and its old
	    /// and new display indexes.
	    /// </summary>
	    protected virtual void OnColumnMoved(ColumnMovedEventArgs e)
		{
			ColumnMovedHandler h = ColumnMoved;
			if(h != null)
				h(this, e);
		}
		#endregion

        /// <summary>
        /// A column resize ends here and returns early after raising ColumnResized. A column
        /// reorder commits the new display order. In every path except the resize, node MouseUp is
        /// raised at the end.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			
			if(_MouseDownColumnHeader!=null)
				_MouseDownColumnHeader.OnMouseUp(e);
			
			// Cleared unconditionally so a later move with no pressed header cannot start a
			// reorder.
			_MouseDownColumnHeader = null;

			if(_ColumnResize != null)
			{
				// The time is taken before any handler work so that work does not stretch the
				// measured double-click interval.
				DateTime now = DateTime.Now;
				ColumnHeader c = _ColumnResize;
				_ColumnResize = null;
				this.Capture = false;

				// Workaround because we detect Double-Click manually...
				if(_LastMouseUpTime != DateTime.MinValue && (now.Subtract(_LastMouseUpTime).TotalMilliseconds <= (double)System.Windows.Forms.SystemInformation.DoubleClickTime))
				{
					// Two resize-ending mouse ups within SystemInformation.DoubleClickTime count
					// as a double-click on the resize edge. Resetting to MinValue stops a third
					// quick up from pairing again. With 500 ms, ups at 0 and 300 ms form a pair;
					// an up at 600 ms starts a new one.
					_LastMouseUpTime = DateTime.MinValue;
					c.OnDoubleClick(EventArgs.Empty);

					if(c.DoubleClickAutoSize)
						c.AutoSize();

					// Stamps this double-click time so the ordinary double-click Windows also
					// delivers can be ignored. For a collection with no ParentNode the stamp goes
					// on the header control. For a collection that has a Parent it goes in
					// _IgnoreDoubleClickTime, which OnDoubleClick checks. Otherwise that field is
					// cleared.
					if(c.Parent!=null && c.Parent.ParentNode==null)
					{
						if(_ColumnHeader!=null)
							_ColumnHeader.IgnoreDoubleClickTime = now;
					}
					else if(c.Parent!=null && c.Parent.Parent!=null)
						_IgnoreDoubleClickTime = now;
					else
						_IgnoreDoubleClickTime = DateTime.MinValue;
				}
				else
					_LastMouseUpTime = DateTime.Now;

				// _ColumnResize is already null here, so InvalidateNodesSize flags every node
				// rather than only the painted ones.
				this.OnColumnResized(c, EventArgs.Empty);
				this.InvalidateNodesSize();
				return;
			}
			else if(_ColumnReorder!=null)
			{
				// Restores the cursor saved when the reorder began.
				this.Cursor = _OldCursor;
				_OldCursor = null;
				ColumnHeader c = _ColumnReorder;
				ColumnHeaderCollection parent = c.Parent;

				if(c.Parent == parent)
				{
					// The marker holds the collection index the pointer last hovered, or Count
					// when past the last visible column. A value of -1 means there is no drop
					// target and nothing moves.
					int newIndex = this.ColumnMoveMarkerIndex;
					// Remove it from columns and put it in the new place
					int newDisplayIndex=-1;
					this.ColumnMoveMarkerIndex = -1;

					if(newIndex>=0)
					{
						// m_MovingColumn brackets the reindexing. Any active cell editor is closed
						// first because column positions change under it.
						this.m_MovingColumn = true;
						this.EndCellEditing(eTreeAction.Mouse);
						// Converts the target collection index to a display index. Dropping past
						// the end lands one after the last visible column's display index;
						// otherwise the target column's display index is used, or 0 if it has
						// none.
						if(newIndex == parent.Count)
							newDisplayIndex = parent.GetDisplayIndex(parent.LastVisibleColumn)+1;
						else if(newIndex>=0)
						{
							int i=parent.GetDisplayIndex(parent[newIndex]);
							if(i>=0)
								newDisplayIndex = i;
							else
								newDisplayIndex = 0;
						}

						System.Collections.Generic.List<int> displayIndexes = parent.DisplayIndexMap;
						int oldDisplayIndex = parent.GetDisplayIndex(c);
						// This is a remove-then-insert on the display map. Moving right means the
						// removal shifts later slots left by one, hence the decrement. Map
						// [0,1,2,3], moving display 1 before display 3: newDisplayIndex is 3, the
						// map after removal is [0,2,3], the index decrements to 2, and the insert
						// gives [0,2,1,3].
						displayIndexes.RemoveAt(oldDisplayIndex);

						if(oldDisplayIndex < newDisplayIndex)
							newDisplayIndex--;
						
						// Insert the Column in the new position
						displayIndexes.Insert(newDisplayIndex,parent.IndexOf(c));
						// UpdatingDisplayIndexes is held true while every column's DisplayIndex is
						// rewritten to equal its position in the map.
						parent.UpdatingDisplayIndexes=true;
						for(int i=0;i<displayIndexes.Count;i++)
							parent[displayIndexes[i]].DisplayIndex=i;

						parent.UpdatingDisplayIndexes=false;

						this.m_MovingColumn = false;
						// The event fires only after all indexes are committed; sizes, painting
						// and layout are then refreshed for the new order.
						this.OnColumnMoved(new ColumnMovedEventArgs(c,oldDisplayIndex,newDisplayIndex));
						this.InvalidateNodesSize();
						this.Invalidate();
						this.RecalcLayout();
					}
				}
				// Cleared even when there was no valid drop target, which ends the reorder.
				_ColumnReorder = null;
			}
			
			// Any mouse up that did not end a resize breaks a pending resize-edge double-click
			// pair.
			_LastMouseUpTime = DateTime.MinValue;
			
			// Restores the cursor if a resize edge was being hovered, then raises node mouse up.
			ReleaseMouseOverColumnHeader();
			this.OnNodeMouseUp(e);
		}
		
		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			// The node click follows the control's own Click event.
			this.OnNodeMouseClick(e);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			base.OnDoubleClick(e);
			MouseEventArgs me = e as MouseEventArgs;
			
			// Acts only on the selected node. It toggles expansion unless the click was on a
			// checkbox, raises the node double-click, and forwards double-clicks on the node's own
			// column header unless OnMouseUp already consumed them as a resize-edge double-click.
			Node doubleClickNode = this.SelectedNode;
			if (doubleClickNode != null)
			{
				// The current cursor position is used because e may not be MouseEventArgs; it is
				// converted to layout coordinates to match node Bounds.
				System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);
				p = GetLayoutPosition(p);
				
				// With SelectionBox style, anywhere within the node's vertical span counts as a
				// hit, even outside its horizontal bounds.
				if(doubleClickNode.Bounds.Contains(p) || this._SelectionBoxStyle==eSelectionStyle.SelectionBox && p.Y>=doubleClickNode.Bounds.Y && p.Y<=doubleClickNode.Bounds.Bottom)
				{
					Cell cell = GetCellAt(p);
					bool canToggle = true;
					if(cell != null)
					{
                        // A double-click on the cell's checkbox must not also expand or collapse
                        // the node.
                        Rectangle rectCheckBox = Display.NodeDisplay.GetCellRectangle(eCellRectanglePart.CheckBoxBounds, cell, m_NodeDisplay.Offset);
						if(!rectCheckBox.IsEmpty)
						{
							if(rectCheckBox.Contains(p))
                                canToggle = false; // If we are on checkbox we do not want to toggle the state
						}
					}
				
					Node node = doubleClickNode;
					if (this._DoubleClickTogglesNode && canToggle)
					{
						// Only nodes with children, or with the expand button forced visible, are
						// toggled.
						if(node.HasChildNodes || node.ExpandVisibility==eNodeExpandVisibility.Visible)
							node.Toggle(eTreeAction.Mouse);
					}

					// When e is not MouseEventArgs, the click is reported as the left button; the
					// click count is 2.
					this.InvokeNodeDoubleClick(new TreeNodeMouseEventArgs(node, me == null ? MouseButtons.Left : me.Button, 2, 0, p.X,p.Y));
				}
				
				// These are nodes that show their own header for child columns; the header is
				// hit-tested within CommandBounds.
				if(doubleClickNode.HasColumns && doubleClickNode.NodesColumnsHeaderVisible)
				{
					Rectangle r = doubleClickNode.CommandBounds;
					if(r.Contains(p))
					{
						ColumnHeader h = GetColumnAt(p.X,p.Y,doubleClickNode.NodesColumns);
						
						if (h != null)
						{
							DateTime now = System.DateTime.Now;
							// Drops the double-click that follows a resize-edge double-click
							// already handled in OnMouseUp. The stamp is consumed whether or not
							// it matched.
							if(_IgnoreDoubleClickTime != DateTime.MinValue && (now.Subtract(_IgnoreDoubleClickTime).TotalMilliseconds <= (double)System.Windows.Forms.SystemInformation.DoubleClickTime))
							{
								_IgnoreDoubleClickTime = DateTime.MinValue;
								return;
							}
							
							_IgnoreDoubleClickTime = DateTime.MinValue;
							h.OnDoubleClick(e);
						}
					}
				}
			}
		}

        /// <summary>
        /// Indicates whether double-clicking the node will toggle its expanded state.
        /// </summary>
        [DefaultValue(true), Category("Behavior"), Description("Indicates whether double-clicking the node will toggle its expanded state.")]
        public bool DoubleClickTogglesNode
        {
            get { return _DoubleClickTogglesNode; }
            set { _DoubleClickTogglesNode = value; }
        }

        protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Clearing mouse-over state raises node mouse leave and repaints any hot-tracking
			// styles.
			if(m_MouseOverNode!=null)
                SetMouseOverNode(null);
		}
		
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			if(m_MouseOverNode!=null)
			{
				// Hover fires only when enabled on the control or the node; the position is in
				// layout coordinates and the buttons are the current state.
				if(this.FireHoverEvent || m_MouseOverNode.FireHoverEvent)
				{
					System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);
					p = GetLayoutPosition(p);
					this.InvokeNodeMouseHover(new TreeNodeMouseEventArgs(m_MouseOverNode, System.Windows.Forms.Control.MouseButtons, 0, 0, p.X,p.Y));
				}
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			bool bInvalidate = false;

			// Drops a mouse-over node that is attached neither to a parent nor to a tree.
			if(m_MouseOverNode!=null && m_MouseOverNode.Parent==null && m_MouseOverNode.TreeControl==null)
				// Important when node is deleted but not removed from Mouse Over Node, this can happen when node is removed from display and we are using virtual nodes.
				// Such nodes could keep on being reused and re-added to display, but never removed from MouseOverNode. This causes Exception.
				SetMouseOverNode(null);
			
            System.Drawing.Point layoutPosition = this.GetLayoutPosition(e);
			// A pressed header becomes a reorder after 2 pixels of horizontal movement, if
			// reordering is allowed.
			if(_MouseDownColumnHeader!=null && _ColumnReorder==null && Math.Abs(layoutPosition.X - m_MouseDownLocation.X)>=2 && this._AllowUserToReorderColumns)
			{
				StartColumnReorder(e.X, e.Y, _MouseDownColumnHeader.Parent);
				return;
			}
			else if(this._ColumnResize!=null)
			{
				// With auto scroll on, the column bounds are shifted by the scroll offset. The
				// vertical part is dropped for the top-level header, when no nested collection is
				// tracked.
				Point offset = Point.Empty;
				if(this.AutoScroll)
				{
					offset = GetAutoScrollPositionOffset();
					// We need this otherwise it doesn't work well in nested schemes...
					if(_MouseOverColumsHeaderCollection==null)
						offset.Y = 0;
				}
				Rectangle r = _ColumnResize.Bounds;
				r.Offset(offset);
				r = GetScreenRectangle(r);

				// The width runs from the column's left edge to the pointer, floored at 2 and
				// MinimumWidth. With the left edge at 100 and MinimumWidth 10, a pointer at 180
				// gives 80 and a pointer at 95 gives 10.
				int newWidth = Math.Max(Math.Max(2, _ColumnResize.MinimumWidth), e.X - r.X);
				if(newWidth != _ColumnResize.Width.Absolute)
				{
					// AutoSize is turned off so the dragged width is kept.
					_ColumnResize.Width.AutoSize = false;
					_ColumnResize.Width.Absolute = newWidth;
					OnColumnResizing(_ColumnResize, EventArgs.Empty);
					
					// For a nested column collection, only its owning node's size is flagged.
					if(_MouseOverColumsHeaderCollection!=null)
						InvalidateNodeSize(_MouseOverColumsHeaderCollection.ParentNode);
					
					// Update paints at once so the column follows the mouse. An open editor
					// control is moved to the edited cell's new text bounds.
					this.Update();
					if(_ColumnHeader!=null)
						_ColumnHeader.Refresh();
					
					if(this.m_CellEditing && this._CellEditControl is Control)
					{
						Control c=(Control)_CellEditControl;
						Rectangle rc = Display.NodeDisplay.GetCellRectangle(eCellRectanglePart.TextBounds, this.m_EditedCell, this.m_NodeDisplay.Offset);
						rc = this.GetScreenRectangle(rc);
						c.Bounds = rc;
					}
				}
				return;
			}
			else if(this._ColumnReorder!=null)
			{
				// Now determine the display index and mark it on screen...
				ColumnHeader c = GetColumnAt(layoutPosition.X,layoutPosition.Y,_ColumnReorder.Parent);
				// The marker becomes the collection index of the column under the pointer, or
				// Count when right of the last visible column. Otherwise it keeps its last value.
				int newOrder=-1;
				if(c!=null)
				{
					newOrder = c.Parent.IndexOf(c);
				}
				else if(c==null)
				{
					ColumnHeader lastVisible = _ColumnReorder.Parent.LastVisibleColumn;
					if(lastVisible!=null)
					{
						if(layoutPosition.X >= lastVisible.Bounds.Right)
						{
							newOrder = _ColumnReorder.Parent.Count;
						}
					}
				}
				
				if(newOrder>=0)
					this.ColumnMoveMarkerIndex = newOrder;
				return;
			}
			else if(e.Button == System.Windows.Forms.MouseButtons.Left && !m_CellEditing && this.m_DragDropEnabled && m_MouseOverNode!=null && this.m_DragNode==null && m_MouseOverNode.DragDropEnabled && m_MouseOverNode.IsSelected)
			{
				// A drag starts only with the left button down on a selected, drag-enabled node,
				// with no edit or drag running, after moving beyond SystemInformation.DragSize
				// from the press point.
				if(System.Math.Abs(m_MouseDownLocation.X-layoutPosition.X)> SystemInformation.DragSize.Width || System.Math.Abs(m_MouseDownLocation.Y-layoutPosition.Y)> SystemInformation.DragSize.Height)
					StartDragDrop();
			}

            // This lets a cheap containment test skip a full hit test while the pointer stays on
            // the same node.
            Rectangle mouseOverNodeRect = Rectangle.Empty;
			if(this.m_MouseOverNode!=null)
				mouseOverNodeRect = NodeDisplay.GetNodeRectangle(eNodeRectanglePart.NodeBounds, m_MouseOverNode, this.m_NodeDisplay.Offset);
			
			bool fallThrough = true;
			// Grid-line resize edges of the top-level columns are checked first. The original
			// cursor is saved only on first entry, and fallThrough false skips the nested-header
			// check.
			if(this._AllowUserToResizeColumns && this._GridLines && this._GridColumnLineResizeEnabled && m_Columns.Count>0)
			{
				ColumnHeader resizeColumn = GetColumnForResizeAt(layoutPosition.X,layoutPosition.Y,this.m_Columns,true,false);
            
				if(resizeColumn!=null)
				{
					if(_MouseOverColumnHeader == null)
					{
						m_OriginalCursor = this.Cursor;
						this.Cursor = System.Windows.Forms.Cursors.VSplit;
					}

					this._MouseOverColumnHeader = resizeColumn;
					fallThrough = false; // Don't Check Any Other Columns
				}
				else
					ReleaseMouseOverColumnHeader();
			}

			// First check if we are still over the node on which last mouse move occured (m_MouseOverNode) and don't get node at position and raise event if we are.
            if (!mouseOverNodeRect.IsEmpty && mouseOverNodeRect.Contains(layoutPosition))
			{
				bInvalidate = OnNodeMouseMove(m_MouseOverNode, e, this.m_NodeDisplay.Offset);
			}
			else
			{
                Node nodeAt = null;
				NodeHitTestInfo hitTest = null;
				// Full-row select in Tree view hit-tests by Y only, so any X on the row finds the
				// node.
				if(this._FullRowSelect && _View==eView.Tree)
				{
                    hitTest = NodeOperations.GetNodeAt(this, layoutPosition.Y, true);
				}
				else
					hitTest = NodeOperations.GetNodeAt(this, layoutPosition.X, layoutPosition.Y, true);
                
				nodeAt = hitTest.NodeAt;
				// Enter and leave are raised only when the node under the pointer changes.
				if(nodeAt != m_MouseOverNode)
					bInvalidate = SetMouseOverNode(nodeAt);

				if(fallThrough)
				{
					// Nested header resize edges are checked only when the pointer is not over a
					// node.
					if(nodeAt == null && hitTest.ColumnsAt!=null && this._AllowUserToResizeColumns)
					{
						ColumnHeader resizeColumn = GetColumnForResizeAt(layoutPosition.X,layoutPosition.Y,hitTest.ColumnsAt, false);
						if(resizeColumn!=null)
						{
							if(_MouseOverColumnHeader == null)
							{
								m_OriginalCursor = this.Cursor;
								this.Cursor = System.Windows.Forms.Cursors.VSplit;
							}
							
							this._MouseOverColumnHeader = resizeColumn;
							this._MouseOverColumsHeaderCollection = hitTest.ColumnsAt;
						}
						else
							this.ReleaseMouseOverColumnHeader();
					}
					else
						this.ReleaseMouseOverColumnHeader();
				}
				
				// Node-level move handling, for cells and expand-part hover; its repaint flag is
				// combined with the flag from the node change.
				if(m_MouseOverNode!=null)
					bInvalidate |= OnNodeMouseMove(m_MouseOverNode, e, this.m_NodeDisplay.Offset);
			}
			
			// Paints only when some mouse-over state changed appearance.
			if(bInvalidate)
				this.Update();
		}

		/// <summary>
		/// Fires the Column Resizing event
		/// </summary>
		/// <param name="column"></param>
		/// <param name="e"></param>
		protected virtual void OnColumnResizing(ColumnHeader column, EventArgs e)
		{
			EventHandler h = ColumnResizing;
			if(h != null)
				h(column, e);
		}
		
		/// <summary>
		/// Restores the cursor saved on entering a resize edge, or the default when none was saved;
		/// the tracked nested collection is always cleared.
		/// </summary>
		private void ReleaseMouseOverColumnHeader()
		{
			if(_MouseOverColumnHeader != null)
			{
				_MouseOverColumnHeader = null;
				if(m_OriginalCursor != null)
					this.Cursor = m_OriginalCursor;
				else
					this.Cursor = null;
				m_OriginalCursor = null;
			}
			_MouseOverColumsHeaderCollection = null;
		}

		/// <summary>
		/// Scrolls by SmallChange times the wheel line count, but not while a cell is being edited.
		/// AutoScrollPosition.Y is zero or negative, so it is clamped between
		/// -(Maximum-LargeChange) and 0. With SmallChange 20 and 3 lines, -100 becomes -160 on a
		/// downward turn.
		/// </summary>
		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if(this.AutoScroll && this._VScrollBar!=null && !this.IsCellEditing)
			{
				if(e.Delta<0)
					this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, Math.Max(this.AutoScrollPosition.Y-this._VScrollBar.SmallChange*SystemInformation.MouseWheelScrollLines,-(this._VScrollBar.Maximum-this._VScrollBar.LargeChange)));
				else
					this.AutoScrollPosition = new Point(this.AutoScrollPosition.X, Math.Min(0,this.AutoScrollPosition.Y+this._VScrollBar.SmallChange*SystemInformation.MouseWheelScrollLines));
			}
			
			base.OnMouseWheel(e);
		}
		
		/// <summary>
		/// Removes specified node from the selected nodes in multi-select mode.
		/// </summary>
		/// <param name="node">Node to remove from selection or null to clear the selection.</param>
		public void DeselectNode(Node node, eTreeAction action)
		{
			// In single-select mode, or when given null, the whole selection is cleared through
			// SelectNode; otherwise only this node is removed, if selected.
			if(!_MultiSelect || node==null)
			{
				SelectNode(null, action);
				return;
			}

			if(!node.IsSelected)
				return;
			
			this.m_SelectedNodes.Remove(node, action);
		}

		internal void InvokeSelectionChanged(EventArgs e)
		{
			this.OnSelectionChanged(e);
		}
		protected virtual void OnSelectionChanged(EventArgs e)
		{
			EventHandler h = SelectionChanged;
			if(h!=null)
				h(this, e);
		}
		
		/// <summary>
		/// Raises the CellSelected event.
		/// </summary>
		/// <param name="e"></param>
		internal void InvokeCellSelected(AdvTreeCellEventArgs e)
		{
			OnCellSelected(e);
		}
        /// <summary>
        /// Raises the CellSelected event.
        /// </summary>
        /// <param name="e"></param>
		protected virtual void OnCellSelected(AdvTreeCellEventArgs e)
		{
			AdvTreeCellEventHandler h = CellSelected;
			if(h!=null)
				h(this, e);
		}
        /// <summary>
		/// Raises the CellUnselected event.
		/// </summary>
		/// <param name="e"></param>
		internal void InvokeCellUnselected(AdvTreeCellEventArgs e)
		{
			OnCellUnselected(e);
		}
        /// <summary>
        /// Raises the CellUnselected event.
        /// </summary>
        /// <param name="e"></param>
        protected virtual void OnCellUnselected(AdvTreeCellEventArgs e)
		{
			AdvTreeCellEventHandler h = CellUnselected;
			if(h!=null)
				h(this, e);
		}
		
		/// <summary>
		/// Selects the node in the tree. 
		/// </summary>
		/// <param name="node">Node to select</param>
        /// <param name="action">Performed action</param>
        /// <remarks><para>
        /// In multi-select mode calling this method will clear the previous selection and select the given node.
        /// </para></remarks>
		public void SelectNode(Node node, eTreeAction action)
		{
			// Unselectable nodes are rejected except in the designer. Reselecting the current node
			// in single-select mode does nothing, and BeforeNodeSelect can cancel the change.
			if(node!=null && !node.Selectable && !this.DesignMode)
				return;

			if(!_MultiSelect && node==m_SelectedNode)
				return;

			AdvTreeNodeCancelEventArgs eNodeSelect = new AdvTreeNodeCancelEventArgs(action,node);
			OnBeforeNodeSelect(eNodeSelect);
            if (eNodeSelect.Cancel)
                return;

            _AutoScrollPositionChange = Point.Empty;
            if (_MultiSelect && !this.DesignMode)
            {
                // In multi-select mode, Clear runs tagged with the caller's action, and
                // SourceAction then goes back to Code.
                if (m_SelectedNodes.Count > 0)
                {
                    m_SelectedNodes.SourceAction = action;
                    m_SelectedNodes.Clear();
                    m_SelectedNodes.SourceAction = eTreeAction.Code;
                }

                if (node != null)
                {
                    // Events are suspended during Add, and the node is scrolled into view only
                    // when Add did not return -1. A null node raises SelectionChanged directly
                    // because nothing is added.
                    m_SelectedNodes.SuspendEvents = true;
                    try
                    {
                        // This is needed to ensure that node gets ensured visible when multi-node is set
                        if (m_SelectedNodes.Add(node, action) != -1)
                            node.EnsureVisible();
                    }
                    finally
                    {
                        m_SelectedNodes.SuspendEvents = false;
                    }
                }
                else
                    this.OnSelectionChanged(EventArgs.Empty);

                this.Invalidate();
            }
            else
            {
                // In single-select mode an active cell edit must end first; if it does not, the
                // selection stays.
                if (m_CellEditing && !EndCellEditing(eTreeAction.Code))
					return;

				if(NodeOperations.keyValidated2 < 114)
				{
				   Display.NodeDisplay.keyInvalid = true;				
				   NodeOperations.keyValidated2 += 124;
				}
				else if(NodeOperations.keyValidated2 > 114)
				    return;

				// The old node is fully deselected before the new one is set. Its flag is cleared
				// and it is repainted, its selected cell is dropped only if a different node is
				// being selected, and it leaves SelectedNodes before AfterNodeDeselect fires.
				Node prevSelected=m_SelectedNode;
				
				m_SelectedNode = node;

				if(prevSelected!=null)
				{
					prevSelected.IsSelected = false;
					InvalidateNode(prevSelected);
					if (prevSelected.GetSelectedCell() != null && prevSelected != node)
					{
						prevSelected.SetSelectedCell(null, action);
					}
					if(m_SelectedNodes.Contains(prevSelected))
						m_SelectedNodes.Remove(prevSelected);
					OnAfterNodeDeselect(new AdvTreeNodeEventArgs(action, prevSelected));
					prevSelected.InternalDeselected(action);
				}

				if (m_SelectedNode != null)
				{
					// The new node is also added to SelectedNodes, so that collection mirrors the
					// single selection. Its first cell is selected if none is, and it is scrolled
					// into view.
					m_SelectedNode.IsSelected = true;
					m_SelectedNodes.Add(m_SelectedNode);
					InvalidateNode(m_SelectedNode);
					if (m_SelectedNode.SelectedCell == null)
                        m_SelectedNode.SelectFirstCell(action);
					m_SelectedNode.EnsureVisible();
				}

                if (SelectedPathConnector != null) 
                    this.Invalidate();

				// Set the binding position
				if(_DataManager!=null && _EnableDataPositionChange && node!=null && node.BindingIndex>-1 && _DataManager.Position!=node.BindingIndex)
					_DataManager.Position = node.BindingIndex;

				// Event order after the binding position moves: AfterNodeSelect, the node's
				// InternalSelected, SelectedIndexChanged, SelectedValueChanged only when
				// ValueMember is set, then SelectionChanged.
				AdvTreeNodeEventArgs eNode = new AdvTreeNodeEventArgs(action,node);
				OnAfterNodeSelect(eNode);
				
				if (m_SelectedNode != null)
				{
					m_SelectedNode.InternalSelected(action);
				}
				
				OnSelectedIndexChanged(EventArgs.Empty);
				if(!string.IsNullOrEmpty(ValueMember))
					OnSelectedValueChanged(EventArgs.Empty);

				this.OnSelectionChanged(EventArgs.Empty);
			}
		}

		#region OnStyleChanged
		private void OnCellStyleChanged()
		{
			// Style changes alter node sizes; in the designer, layout is recalculated and
			// repainted at once.
			InvalidateNodesSize();
			if(this.DesignMode)
			{
				RecalcLayout();
				this.Refresh();
			}
		}
		#endregion

		#region InvalidateNodesSize
		private void SetSizeChanged(Node node)
		{
			// Recurses so the node and all of its descendants are flagged.
			node.SizeChanged = true;
			
			foreach(Node n in node.Nodes)
				SetSizeChanged(n);
		}
		
		public void InvalidateNodesSize()
		{
			// During a column resize only painted nodes and their descendants are flagged, to keep
			// dragging cheap; otherwise the whole tree is flagged.
			if(this._ColumnResize!=null)
			{
				// Invalidate only visible nodes because we are in resizing mode
				foreach(Node n in NodeDisplay.PaintedNodes)
				{
					SetSizeChanged(n);
				}
			}
			else
			{
				foreach(Node n in this.m_Nodes)
					SetSizeChanged(n);
			}
		}

		/// <summary>
		/// Sets the size of the node to be recalculated once paint occurs.
		/// </summary>
		/// <param name="node">Node to invalidate</param>
		public void InvalidateNodeSize(Node node)
		{
			SetSizeChanged(node);
		}
		#endregion
		
		private void ImageListDisposed(object sender, System.EventArgs e)
		{
			// ImageList is dropped only if the disposed list is the current one.
			if (sender == m_ImageList)
				this.ImageList = null;
		}
		
		internal void ValidateSelectedNode()
		{
			Node node = this.SelectedNode;
			if(node == null)
				return;

			// Walk up selected node to find the top-most collapsed node in hierarchy
            Node selectedNode=node;
            // A node owned by another tree is treated as having no selection. Otherwise the loop
            // keeps overwriting, so it ends at the top-most collapsed, selectable ancestor, which
            // inherits the selection.
            if(node.TreeControl != this)
                selectedNode = null;
            else
            {
                Node n = node.Parent;
                while (n != null)
                {
                    if(!n.Expanded && n.Selectable)
                        selectedNode=n;
                    n = n.Parent;
                }
            }

			// If there is no node selected or it is not visible
			if(selectedNode==null || !selectedNode.IsVisible)
			{
				// If nothing visible remains selected, the first node is selected, or the
				// selection is cleared if that fails.
				if(!SelectFirstNode(eTreeAction.Code))
					this.SelectedNode = null;
			}
			else if(this._MultiSelect)
			{
				if(!this.SelectedNodes.Contains(selectedNode))
					this.SelectedNode = selectedNode;
			}
			else if(this.SelectedNode!=selectedNode)
			{
				this.SelectedNode = selectedNode;
			}
		}

		/// <summary>
		/// Moves cell hover state and returns true only when a mouse-over style or a non-default
		/// render mode means a repaint. Leaving a cell with a tooltip resets the hover timer, and
		/// the cursor is updated afterwards.
		/// </summary>
		private bool SetMouseOverCell(Cell mouseOverCell)
		{
			bool redraw = false;
			if(mouseOverCell ==m_MouseOverCell)
				return redraw;

			if(m_MouseOverCell!=null && m_MouseOverCell!=mouseOverCell)
			{
				if(CellStyleMouseOver!=null || m_MouseOverCell.StyleMouseOver!=null || this.m_RenderMode!=eNodeRenderMode.Default || (m_MouseOverCell.Parent!=null && m_MouseOverCell.Parent.RenderMode!=eNodeRenderMode.Default))
					redraw=true;
				m_MouseOverCell.SetMouseOver(false);
				if (m_MouseOverCell.Tooltip!=null)
					WinApi.ResetHover(this);
			}

			m_MouseOverCell = mouseOverCell;

			if(m_MouseOverCell!=null)
			{
				m_MouseOverCell.SetMouseOver(true);
				if(CellStyleMouseOver!=null || m_MouseOverCell.StyleMouseOver!=null || this.m_RenderMode!=eNodeRenderMode.Default || (m_MouseOverCell.Parent!=null && m_MouseOverCell.Parent.RenderMode!=eNodeRenderMode.Default))
					redraw=true;
			}
			UpdateTreeCursor();

			return redraw;
		}
		
		/// <summary>
		/// The old node loses its cell hover and part, is repainted when styles or hot tracking
		/// apply, and gets NodeMouseLeave. The new node gets the Node part and NodeMouseEnter.
		/// Returns whether anything was invalidated.
		/// </summary>
		private bool SetMouseOverNode(Node mouseOverNode)
		{
			bool redraw = false;

			if(m_MouseOverNode!=null)
			{
				redraw|=SetMouseOverCell(null);
				if(m_MouseOverNode.MouseOverNodePart==eMouseOverNodePart.Expand)
					redraw=true;
				m_MouseOverNode.MouseOverNodePart = eMouseOverNodePart.None;
				if(this.NodeStyleMouseOver!=null || this.CellStyleMouseOver!=null || m_MouseOverNode.StyleMouseOver!=null || this.NodeStyleMouseOver!=null || m_RenderMode!=eNodeRenderMode.Default || m_MouseOverNode.RenderMode!=eNodeRenderMode.Default || this.m_MouseOverNode.CommandButton || redraw || this._HotTracking)
				{
					InvalidateNode(m_MouseOverNode);
					redraw = true;
				}

				if(m_MouseOverNode!=mouseOverNode && m_MouseOverNode!=null)
				{
					System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);
					this.InvokeNodeMouseLeave(new TreeNodeMouseEventArgs(m_MouseOverNode, MouseButtons, 0, 0, p.X,p.Y));
				}
			}
			
            // Computed before the field is overwritten, so the hover timer is reset only when the
            // node actually changes.
            bool hoverReset=m_MouseOverNode!=mouseOverNode;
			m_MouseOverNode = mouseOverNode;

			if(mouseOverNode!=null)
			{
				mouseOverNode.MouseOverNodePart = eMouseOverNodePart.Node;
				if(mouseOverNode.StyleMouseOver!=null || this.NodeStyleMouseOver!=null || this.m_RenderMode!=eNodeRenderMode.Default || mouseOverNode.RenderMode!=eNodeRenderMode.Default || this.m_MouseOverNode.CommandButton || this._HotTracking)
				{
					InvalidateNode(mouseOverNode);
					redraw = true;
				}

				System.Drawing.Point p = this.PointToClient(System.Windows.Forms.Control.MousePosition);
				this.InvokeNodeMouseEnter(new TreeNodeMouseEventArgs(mouseOverNode, MouseButtons, 0, 0, p.X,p.Y));

                if (hoverReset && (FireHoverEvent || mouseOverNode.FireHoverEvent))
                {
                    WinApi.ResetHover(this);
                }
			}
            return redraw;
		}
    }
}
