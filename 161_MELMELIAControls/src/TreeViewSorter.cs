/*
 * Orders tree nodes by their Text through NumStringComparer.Instance, casting both arguments to
 * TreeNode.
 */
using System.Collections;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls
{
    public class TreeViewSorter : IComparer
    {
        public int Compare(object x, object y)
        {
            return NumStringComparer.Instance.Compare(((TreeNode)x).Text, ((TreeNode)y).Text);
        }
    }
}
