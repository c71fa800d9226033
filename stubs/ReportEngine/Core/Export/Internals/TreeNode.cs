// Stand-in for the missing node class of the export's float index tree (FloatTreeIndex2): a value,
// its two subtrees with their node counts, and the node's index in the flattened order.
namespace FloatTreeIndex
{
    internal class TreeNode
    {
        internal float Value;
        internal TreeNode Left;
        internal TreeNode Right;
        internal int LeftCount;
        internal int RightCount;
        internal int FlatIndex;

        internal TreeNode(float value)
        {
            Value = value;
        }
    }
}
