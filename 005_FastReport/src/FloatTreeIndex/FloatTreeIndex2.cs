/*
 * Keeps float values in a size-balanced binary search tree and numbers them in ascending order. A
 * value within Tolerance of a node it meets on the insertion path is merged into that node. Add,
 * AddRange and AddArray all feed Insert. Rebuild walks the tree in order into FlatNodes and gives
 * each node its FlatIndex, which Find returns. When Period is positive, Rebuild also fills gaps
 * wider than one period with evenly spaced values, so FlatIndex is meaningful only after a Rebuild
 * that follows the last insert.
 */
using System;
using System.Collections.Generic;

namespace FloatTreeIndex
{
	internal class FloatTreeIndex2
	{
		public FloatTreeIndex2()
		{
			this.Reset();
		}

		public float Period
		{
			get
			{
				return this.period;
			}
			set
			{
				this.period = value;
			}
		}

		public int NodeCount
		{
			get
			{
				return this.nodeCount;
			}
		}

		public TreeNode Root
		{
			get
			{
				return this.root;
			}
		}

		public TreeNode[] FlatNodes
		{
			get
			{
				return this.flatNodes;
			}
		}

		public float Tolerance
		{
			get
			{
				return this.tolerance;
			}
			set
			{
				this.tolerance = value;
			}
		}

		/// <summary>
		/// Returns the size of the subtree now rooted at node, and the caller stores it as its
		/// LeftCount or RightCount. A value within tolerance of a node on the path adds nothing.
		/// </summary>
		private int Insert(ref TreeNode node, float value)
		{
			if (node == null)
			{
				node = new TreeNode(value);
				this.nodeCount++;
			}
			else
			{
				float diff = value - node.Value;
				if (diff < -this.tolerance)
				{
					if (node.Left == null)
					{
						node.Left = new TreeNode(value);
						node.LeftCount = 1;
						this.nodeCount++;
					}
					else
					{
						node.LeftCount = this.Insert(ref node.Left, value);
						// Rotates only when one side exceeds the other by more than two nodes; for
						// example, LeftCount 4 against RightCount 1 triggers a right rotation.
						if (node.LeftCount > node.RightCount + 2)
						{
							this.RotateRight(ref node);
						}
					}
				}
				else if (diff > this.tolerance)
				{
					if (node.Right == null)
					{
						node.Right = new TreeNode(value);
						node.RightCount = 1;
						this.nodeCount++;
					}
					else
					{
						node.RightCount = this.Insert(ref node.Right, value);
						if (node.LeftCount + 2 < node.RightCount)
						{
							this.RotateLeft(ref node);
						}
					}
				}
			}
			// After a rotation, node refers to the new subtree root, so this still counts the
			// whole subtree.
			return node.LeftCount + node.RightCount + 1;
		}

		/// <summary>
		/// The demoted root's RightCount becomes the size of the grandchild subtree it inherits,
		/// and the promoted child's LeftCount becomes the size of the demoted root's whole subtree.
		/// </summary>
		private void RotateLeft(ref TreeNode node)
		{
			TreeNode right = node.Right;
			TreeNode rightLeft = right.Left;
			right.Left = node;
			node.Right = rightLeft;
			node.RightCount = ((node.Right != null) ? (node.Right.LeftCount + node.Right.RightCount + 1) : 0);
			right.LeftCount = node.LeftCount + node.RightCount + 1;
			node = right;
		}

		private void RotateRight(ref TreeNode node)
		{
			TreeNode left = node.Left;
			TreeNode leftRight = left.Right;
			left.Right = node;
			node.Left = leftRight;
			node.LeftCount = ((node.Left != null) ? (node.Left.LeftCount + node.Left.RightCount + 1) : 0);
			left.RightCount = node.LeftCount + node.RightCount + 1;
			node = left;
		}

		private void Flatten(TreeNode node)
		{
			if (node.Left != null)
			{
				this.Flatten(node.Left);
			}
			// A gap wider than Period plus Tolerance is filled by inserting values at Period
			// steps, and this node is not placed in this pass. With Period 3, Tolerance 0.1 and
			// values 0 and 10, values 3, 6 and 9 are inserted.
			if (this.period > 0f && this.flatIndex > 0 && (node.Value - this.lastValue > this.period + this.tolerance))
			{
				float value = this.lastValue;
				while (value < node.Value - this.period)
				{
					value += this.period;
					this.Insert(ref this.root, value);
				}
				this.lastValue = node.Value;
			}
			else if (this.flatIndex < this.flatNodes.Length)
			{
				node.FlatIndex = this.flatIndex;
				TreeNode[] nodes = this.flatNodes;
				int slot = this.flatIndex;
				this.flatIndex = slot + 1;
				nodes[slot] = node;
				this.lastValue = node.Value;
			}
			if (node.Right != null)
			{
				this.Flatten(node.Right);
			}
		}

		public void Add(float value)
		{
			this.Insert(ref this.root, value);
		}

		public void Rebuild()
		{
			// Repeats while a pass changed nodeCount; in the example above, two nodes become five,
			// and the second pass places all five in order.
			for (int i = 0; i != this.nodeCount; )
			{
				this.flatNodes = new TreeNode[this.nodeCount];
				this.flatIndex = 0;
				i = this.nodeCount;
				this.Flatten(this.root);
			}
		}

		public int Find(float value)
		{
			return this.FindNode(this.root, value);
		}

		public int FindNode(TreeNode node, float value)
		{
			if (node == null)
			{
				return -1;
			}
			// Returns -1 when no node on the search path lies within Tolerance of the value.
			if (Math.Abs(value - node.Value) <= this.tolerance)
			{
				return node.FlatIndex;
			}
			if (value < node.Value)
			{
				return this.FindNode(node.Left, value);
			}
			return this.FindNode(node.Right, value);
		}

		public void AddRange(List<float> values)
		{
			foreach (float num in values)
			{
				this.Insert(ref this.root, num);
			}
		}

		public void AddArray(float[] values)
		{
			foreach (float num in values)
			{
				this.Insert(ref this.root, num);
			}
		}

		public void Reset()
		{
			this.nodeCount = 0;
			this.root = null;
			this.flatNodes = null;
		}

		private const int MaxImbalance = 2;

		private int nodeCount;

		private int flatIndex;

		private TreeNode root;

		private TreeNode[] flatNodes;

		private float tolerance;

		private float period;

		private float lastValue;
	}
}
