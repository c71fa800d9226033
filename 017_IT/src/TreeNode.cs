/*
 * Generic tree node that holds a value, a parent link and a list of children. It raises
 * property-change notifications and its own events when children are added or when it is expanded
 * or selected. Searches walk the subtree depth-first, visiting the node before its children.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace IT
{
    [DebuggerDisplay("{Value} ({Childs.Count})")]
    class TreeNode<T>:NotifyPropertyChangedBase
    {
        virtual public TreeNode<T> Parent { get; private set; }
        virtual public T Value { get; private set; }
        virtual public List<TreeNode<T>> Childs { get; private set; }
        /// <summary>
        /// Nodes passed in childs are added as they are; their Parent is not changed to this node.
        /// </summary>
        public TreeNode(TreeNode<T> parent, T value, IEnumerable<TreeNode<T>> childs = null)
        {
            Parent = parent;
            Value = value;
            Childs = new List<TreeNode<T>>();
            if (childs != null) Childs.AddRange(childs);
        }

        /// <summary>
        /// Creates the child with this node as its parent, so Parent and Childs stay consistent,
        /// then notifies that Childs changed.
        /// </summary>
        virtual public TreeNode<T> Add(T item)
        {
            var child = new TreeNode<T>(parent: this, value: item);
            Childs.Add(child);
            OnPropertyChanged("Childs");
            return child;
        }

        /// <summary>
        /// Compares with Object.Equals, so a null item matches a node whose Value is null.
        /// </summary>
        virtual public bool Contains(T item)
        {
            if (Object.Equals(item, Value)) return true;
            foreach (var child in Childs)
            {
                if (child.Contains(item)) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first matching node found depth-first, parents before children, or null.
        /// </summary>
        virtual public TreeNode<T> Find(Predicate<TreeNode<T>> criteria)
        {
            if (criteria(this)) return this;
            foreach (var child in Childs)
            {
                var ret=child.Find(criteria);
                if (ret!=null) return ret;
            }
            return null;
        }
        
        /// <summary>
        /// Lazy and depth-first. Each child's matches are collected with ToArray before they are
        /// yielded.
        /// </summary>
        virtual public IEnumerable<TreeNode<T>> FindListNode(Func<TreeNode<T>, bool> criteria)
        {
            if (criteria(this)) yield return this;

            foreach (var el in Childs)
            {
                foreach (var poz in el.FindListNode(criteria).ToArray())
                {
                    yield return poz;
                }
            }
        }

        public event EventHandler IsExpandedChanged;
        private bool _IsExpanded;
        virtual public bool IsExpanded
        {
            get
            {
                return _IsExpanded;
            }
            set
            {
                SetIsExpanded(value);
            }
        }

        /// <summary>
        /// Repeating the current value raises nothing. A change raises PropertyChanged first, then
        /// IsExpandedChanged.
        /// </summary>
        protected virtual void SetIsExpanded(bool value)
        {
            if (_IsExpanded != value)
            {
                _IsExpanded = value;
                OnPropertyChanged("IsExpanded");
                if (IsExpandedChanged != null) IsExpandedChanged(this, EventArgs.Empty);
            }
        }

        public event EventHandler IsSelectedChanged;
        private bool _IsSelected;
        virtual public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                SetIsSelected(value);
            }
        }

        protected virtual void SetIsSelected(bool value)
        {
            if (_IsSelected != value)
            {
                _IsSelected = value;
                OnPropertyChanged("IsSelected");
                if (IsSelectedChanged != null) IsSelectedChanged(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Builds the path from the root, each value followed by a space. For root "A" with child
        /// "B", the root gives "A " and the child gives "A B ".
        /// </summary>
        public override string ToString()
        {
            var parent = Parent == null ? "" : Parent.ToString();
            var val = Value == null ? "" : Value.ToString();
            return parent + val + " ";
        }
    }
}
