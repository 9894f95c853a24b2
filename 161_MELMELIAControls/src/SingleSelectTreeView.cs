/*
 * A selection rule that ignores modifiers and the earlier selection, so every click, shift-click
 * or ctrl-click selects only the clicked node.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.Collections;

namespace MELMELIA.Controls
{
    public class SingleSelectTreeView : ConfigurableTreeView
    {
        public override IEnumerable<TreeNode> GetSelection(TreeNode justSelected, TreeNode shiftClickStart, List<TreeNode> previouslySelected, NodeSelectionMode selectionMode)
        {
            return justSelected.Singleton();
        }
    }
}
