using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Event args for when the parent window merges an <see cref="IMenuMerge"/> child
    /// </summary>
    public class MergeMenuEventArgs : EventArgs
    {
        /// <summary>
        /// All of the menu strips from the <see cref="IMenuMerge"/>
        /// </summary>
        public readonly IEnumerable<MenuStrip> MenuMerges;

        /// <summary>
        /// All the tool strips from the <see cref="IMenuMerge"/>
        /// </summary>
        public readonly IEnumerable<ToolStrip> ToolStripMerges;

        /// <summary>
        /// Null unless the three-argument constructor is used; RunPreMergeAction then does nothing.
        /// </summary>
        public readonly Action<MergeMenuEventArgs> PreMergeAction;

        /// <summary>
        /// Create an instance of the MergeMenuEventArgs
        /// </summary>
        /// <param name="merge">The child trying to merge with its parent</param>
        public MergeMenuEventArgs(IMenuMerge merge)
        {
            if (merge != null)
            {
                // Each strip is wrapped as given, so a child with no menu gives a one-item
                // collection holding null.
                MenuMerges = new[] { merge.MenuToMerge };
                ToolStripMerges = new[] { merge.ToolStripToMerge };
            }
            else
            {
                // A null child gives empty collections rather than null ones.
                MenuMerges = Enumerable.Empty<MenuStrip>();
                ToolStripMerges = Enumerable.Empty<ToolStrip>();
            }
        }

        /// <summary>
        /// Create an instance of the MergeMenuEventArgs
        /// </summary>
        /// <param name="menuMerges">The collection of <see cref="MenuStrip"/>s to merge</param>
        /// <param name="toolStripMerges">The collection of <see cref="ToolStrip"/>s to merge</param>
        /// <param name="preMergeAction">The action to run before merge</param>
        public MergeMenuEventArgs(
            IEnumerable<MenuStrip> menuMerges, 
            IEnumerable<ToolStrip> toolStripMerges, 
            Action<MergeMenuEventArgs> preMergeAction)
        {
            MenuMerges = menuMerges;
            ToolStripMerges = toolStripMerges;
            PreMergeAction = preMergeAction;
        }

        /// <summary>
        /// Create an instance of the MergeMenuEventArgs
        /// </summary>
        public MergeMenuEventArgs() : this((IMenuMerge)null)
        {}

        /// <summary>
        /// Runs the <see cref="PreMergeAction"/>
        /// </summary>
        public void RunPreMergeAction()
        {
            PreMergeAction?.Invoke(this);
        }
    }
}
