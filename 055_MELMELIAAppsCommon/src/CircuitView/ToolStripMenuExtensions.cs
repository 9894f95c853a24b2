/*
 * Adds a fluent helper that wires a parameterless action to a menu item's Click event and returns
 * the item for chaining.
 */
using System;
using System.Windows.Forms;

namespace MELMELIA.AppsCommon.CircuitView
{
    static class ToolStripMenuExtensions
    {
        public static ToolStripMenuItem OnClick(this ToolStripMenuItem item, Action action)
        {
            item.Click += (e, _) => action();
            return item;
        }
    }
}
