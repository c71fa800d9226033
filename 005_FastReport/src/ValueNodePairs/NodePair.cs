/*
 * Holds two value nodes side by side. The constructor sets both, and GetFirst and GetSecond only
 * read them back. Nothing in the class changes them afterwards. No null check is made, so either
 * node may be null if the caller passes null.
 */
using System.Windows.Forms;

namespace ValueNodePairs
{
    internal sealed class NodePair
    {
        /// <summary>
        /// This node is set only by the constructor and is returned unchanged by GetFirst.
        /// </summary>
        private mbndLLL5EOLYkFmOZJl.ValueNode first;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#pragma warning disable CS1591,1572,1573
        [System.Runtime.CompilerServices.SpecialName]
        public mbndLLL5EOLYkFmOZJl.ValueNode GetFirst()
        {
            return first;
        }
#pragma warning restore CS1591,1572,1573
        /// <summary>
        /// This node is set only by the constructor and is returned unchanged by GetSecond.
        /// </summary>
        private mbndLLL5EOLYkFmOZJl.ValueNode second;
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
#pragma warning disable CS1591,1572,1573
        [System.Runtime.CompilerServices.SpecialName]
        public mbndLLL5EOLYkFmOZJl.ValueNode GetSecond()
        {
            return second;
        }
#pragma warning restore CS1591,1572,1573
        /// <summary>
        /// Both arguments are stored as given, in order, with no validation or copying of the
        /// nodes.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal NodePair(mbndLLL5EOLYkFmOZJl.ValueNode first, mbndLLL5EOLYkFmOZJl.ValueNode second)
        {
            this.first = first;
            this.second = second;
        }
#pragma warning restore CS1591,1572,1573
    }
}

#pragma warning restore 1591
