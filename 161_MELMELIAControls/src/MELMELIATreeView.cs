using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Tree view that reports the Enter key, and that can limit node double-clicks to parts of the
    /// node line.
    /// </summary>
    public class MELMELIATreeView : TreeView
    {
        public event EventHandler EnterKeyPressed;

        /// <summary>
        /// Where on a node line a double-click counts; None lets every double-click through.
        /// </summary>
        [DefaultValue(TreeViewHitTestLocations.None)]
        public TreeViewHitTestLocations OverrideDoubleClickLocations { get; set; }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                EnterKeyPressed?.Invoke(this, EventArgs.Empty);
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            if (OverrideDoubleClickLocations != TreeViewHitTestLocations.None &&
                (HitTest(e.Location).Location & OverrideDoubleClickLocations) == 0)
            {
                return;
            }
            base.OnNodeMouseDoubleClick(e);
        }
    }
}
