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

		public bj.TreeNode Root
		{
			get
			{
				return this.root;
			}
		}

		public bj.TreeNode[] FlatNodes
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

		private int Insert(ref bj.TreeNode node, float value)
		{
			if (node == null)
			{
				node = new bj.TreeNode(value);
				this.nodeCount++;
			}
			else
			{
				float diff = value - node.OXVnPd21J;
				if (diff < -this.tolerance)
				{
					if (node.CMvF2h4Uk == null)
					{
						node.CMvF2h4Uk = new bj.TreeNode(value);
						node.Zkt1XNQMO = 1;
						this.nodeCount++;
					}
					else
					{
						node.Zkt1XNQMO = this.Insert(ref node.CMvF2h4Uk, value);
						if (node.Zkt1XNQMO > node.op + 2)
						{
							this.RotateRight(ref node);
						}
					}
				}
				else if (diff > this.tolerance)
				{
					if (node.Dx5R3pWoa == null)
					{
						node.Dx5R3pWoa = new bj.TreeNode(value);
						node.op = 1;
						this.nodeCount++;
					}
					else
					{
						node.op = this.Insert(ref node.Dx5R3pWoa, value);
						if (node.Zkt1XNQMO + 2 < node.op)
						{
							this.RotateLeft(ref node);
						}
					}
				}
			}
			return node.Zkt1XNQMO + node.op + 1;
		}

		private void RotateLeft(ref bj.TreeNode node)
		{
			bj.TreeNode right = node.Dx5R3pWoa;
			bj.TreeNode rightLeft = right.CMvF2h4Uk;
			right.CMvF2h4Uk = node;
			node.Dx5R3pWoa = rightLeft;
			node.op = ((node.Dx5R3pWoa != null) ? (node.Dx5R3pWoa.Zkt1XNQMO + node.Dx5R3pWoa.op + 1) : 0);
			right.Zkt1XNQMO = node.Zkt1XNQMO + node.op + 1;
			node = right;
		}

		private void RotateRight(ref bj.TreeNode node)
		{
			bj.TreeNode left = node.CMvF2h4Uk;
			bj.TreeNode leftRight = left.Dx5R3pWoa;
			left.Dx5R3pWoa = node;
			node.CMvF2h4Uk = leftRight;
			node.Zkt1XNQMO = ((node.CMvF2h4Uk != null) ? (node.CMvF2h4Uk.Zkt1XNQMO + node.CMvF2h4Uk.op + 1) : 0);
			left.op = node.Zkt1XNQMO + node.op + 1;
			node = left;
		}

		private void Flatten(bj.TreeNode node)
		{
			if (node.CMvF2h4Uk != null)
			{
				this.Flatten(node.CMvF2h4Uk);
			}
			if (this.period > 0f && this.flatIndex > 0 && (node.OXVnPd21J - this.lastValue > this.period + this.tolerance))
			{
				float value = this.lastValue;
				while (value < node.OXVnPd21J - this.period)
				{
					value += this.period;
					this.Insert(ref this.root, value);
				}
				this.lastValue = node.OXVnPd21J;
			}
			else if (this.flatIndex < this.flatNodes.Length)
			{
				node.GNasBAlQT = this.flatIndex;
				bj.TreeNode[] nodes = this.flatNodes;
				int slot = this.flatIndex;
				this.flatIndex = slot + 1;
				nodes[slot] = node;
				this.lastValue = node.OXVnPd21J;
			}
			if (node.Dx5R3pWoa != null)
			{
				this.Flatten(node.Dx5R3pWoa);
			}
		}

		public void Add(float value)
		{
			this.Insert(ref this.root, value);
		}

		public void Rebuild()
		{
			for (int i = 0; i != this.nodeCount; i = this.nodeCount)
			{
				this.flatNodes = new bj.TreeNode[this.nodeCount];
				this.flatIndex = 0;
				i = this.nodeCount;
				this.Flatten(this.root);
			}
		}

		public int Find(float value)
		{
			return this.FindNode(this.root, value);
		}

		public int FindNode(bj.TreeNode node, float value)
		{
			if (node == null)
			{
				return -1;
			}
			if (Math.Abs(value - node.OXVnPd21J) <= this.tolerance)
			{
				return node.GNasBAlQT;
			}
			if (value < node.OXVnPd21J)
			{
				return this.FindNode(node.CMvF2h4Uk, value);
			}
			return this.FindNode(node.Dx5R3pWoa, value);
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

		private bj.TreeNode root;

		private bj.TreeNode[] flatNodes;

		private float tolerance;

		private float period;

		private float lastValue;
	}
}
