/*
 * A tree node with an AllowChildren flag and typed parent and sibling accessors.
 */
using System.Windows.Forms;

namespace RenlaRix
{
    public class TreeNodeAS : TreeNode
    {
        public bool AllowChildren { get; set; }

        /// <summary>
        /// The 'as' cast yields null when the relative is absent or is a plain TreeNode.
        /// </summary>
        public new TreeNodeAS Parent { get { return base.Parent as TreeNodeAS; } }
        public new TreeNodeAS PrevNode { get { return base.PrevNode as TreeNodeAS; } }
        public new TreeNodeAS NextNode { get { return base.NextNode as TreeNodeAS; } }

        public TreeNodeAS() : base()
        {
        }

        public TreeNodeAS(string text) : base(text)
        {
        }
    }

}
