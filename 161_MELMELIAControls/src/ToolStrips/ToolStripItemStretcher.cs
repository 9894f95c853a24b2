/*
 * Widens auto-stretching items on horizontal tool strips so they fill the width left by the other
 * items. A registered strip waits until it first becomes visible, stretches once, and then
 * re-stretches on Resize, ItemAdded and ItemRemoved. Suspend removes all four hooks and returns a
 * disposable. Disposing it restores the hooks and re-stretches if the strip is visible, or
 * otherwise waits for visibility again. Stretching shrinks stretch items to their minimum width,
 * lays out, and splits each row's leftover width equally among that row's auto-stretch items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using MELMELIA.Common;

namespace MELMELIA.Controls.ToolStrips
{
    public static class ToolStripItemStretcher
    {
        public static void RegisterToolStrip(ToolStrip toolStrip)
        {
            Guard.AgainstNull(toolStrip, "toolStrip");
            toolStrip.VisibleChanged += new EventHandler(Toolstrip_VisibleChanged);
        }

        public static IDisposable Suspend(ToolStrip toolStrip)
        {
            // Removing a freshly created delegate works because delegates compare equal by target
            // and method.
            toolStrip.VisibleChanged -= new EventHandler(Toolstrip_VisibleChanged);
            toolStrip.Resize -= Toolstrip_AutoStretchItems;
            toolStrip.ItemAdded -= Toolstrip_AutoStretchItems;
            toolStrip.ItemRemoved -= Toolstrip_AutoStretchItems;
            return new ActionDisposable(new Action(() =>
            {
                if (toolStrip.Visible)
                {
                    AutoStretchItems(toolStrip);
                    RegisterEvents(toolStrip);
                }
                else
                {
                    toolStrip.VisibleChanged += new EventHandler(Toolstrip_VisibleChanged);
                }
            }));
        }

        private static void Toolstrip_VisibleChanged(Object sender, EventArgs e)
        {
            ToolStrip toolStrip = sender as ToolStrip;
            if (toolStrip == null)
            {
                return;
            }

            if (toolStrip.Visible)
            {
                AutoStretchItems(toolStrip);
                // Unhooked after the first visible change so that later visibility toggles do not
                // add the size hooks a second time.
                toolStrip.VisibleChanged -= new EventHandler(Toolstrip_VisibleChanged);
                RegisterEvents(toolStrip);
            }
        }

        private static void RegisterEvents(ToolStrip toolStrip)
        {
            toolStrip.Resize += Toolstrip_AutoStretchItems;
            toolStrip.ItemAdded += Toolstrip_AutoStretchItems;
            toolStrip.ItemRemoved += Toolstrip_AutoStretchItems;
        }

        private static void Toolstrip_AutoStretchItems(Object sender, EventArgs e)
        {
            ToolStrip toolStrip = sender as ToolStrip;
            if (toolStrip == null)
            {
                return;
            }

            AutoStretchItems(toolStrip);
        }

        private static void AutoStretchItems(ToolStrip toolStrip)
        {
            if (toolStrip.Orientation == Orientation.Vertical)
            {
                return;
            }
            var items = toolStrip.Items.OfType<ToolStripItem>().ToList();
            // Nothing happens unless at least one item implements IStretchToolStripItem with
            // AutoStretch on, which skips the drawing suspension and layout work.
            var containsStretchItems = items.Any(item =>
            {
                var stretchItem = item as IStretchToolStripItem;
                return stretchItem != null && stretchItem.AutoStretch;
            });

            if (!containsStretchItems)
            {
                return;
            }

            using (new SuspendDraw(toolStrip, true, false, true))
            {
                // Presize based on min width before trying to calculate what would fit
                foreach (var item in items)
                {
                    // Every IStretchToolStripItem is presized, even ones with AutoStretch off, so
                    // leftover width is measured from minimum widths.
                    var stretchItem = item as IStretchToolStripItem;
                    if (stretchItem != null)
                    {
                        item.Size = new System.Drawing.Size(stretchItem.MinimumWidth, item.Height);
                    }
                }

                // Lays out at minimum widths so IsOnOverflow and the display rectangle reflect
                // them before any leftover is computed.
                toolStrip.PerformLayout();
                var toolStripWidth = toolStrip.DisplayRectangle.Width - 1;
                if (toolStrip.LayoutStyle != ToolStripLayoutStyle.Flow)
                {

                    // Not a Flow Strip: Stretch out everything on the single row
                    StretchOutRow(toolStrip, toolStripWidth, items);
                    return;
                }
                else
                {
                    // Flow Strip - assume that each item starts on a new row and split
                    // into separate rows. Probably wrong traver to take for RTL, but
                    // currently chose to go on assumption LTR - otherwise, it would be
                    // easy to use ActualX on ToolStrip.
                    var rowsOfItems = new List<List<ToolStripItem>> { new List<ToolStripItem>() };
                    int indexInRows = 0;
                    int rowWidth = toolStripWidth;
                    foreach (var item in items)
                    {
                        // Greedy split: with width 300 and item widths plus margins of 120, 120
                        // and 100, the first two fit with 60 left, and the third opens a new row.
                        // A first item wider than the strip leaves row 0 empty, and an empty row
                        // stretches nothing.
                        if (rowWidth < (item.Width + item.Margin.Horizontal))
                        {
                            // new row
                            indexInRows++;
                            rowsOfItems.Add(new List<ToolStripItem>());
                            rowWidth = toolStripWidth;
                        }

                        rowWidth -= (item.Width + item.Margin.Horizontal);
                        rowsOfItems[indexInRows].Add(item);
                    }

                    // Stretch items in each row
                    foreach (var rowOfItems in rowsOfItems)
                    {
                        StretchOutRow(toolStrip, toolStripWidth, rowOfItems);
                    }
                }

                toolStrip.Invalidate();

                toolStrip.BeginInvoke(new Action(() =>
                {
                    // Another layout needs to be called to recalculate positions
                    // on the items with the final widths, but before any mouse moves
                    // over the items.
                    toolStrip.PerformLayout();
                }));
            }
        }

        private static void StretchOutRow(ToolStrip toolStrip, int toolStripWidth, List<ToolStripItem> rowOfItems)
        {
            // toolStripWidth is a copy, so each row starts from the full width before its own
            // deductions.
            if (toolStrip.OverflowButton.Visible)
            {
                toolStripWidth -= toolStrip.OverflowButton.Width + toolStrip.OverflowButton.Margin.Horizontal;
            }
            var validStretchItems = new List<IStretchToolStripItem>();
            // Decide excess width to be distributed between valid items
            foreach (var item in rowOfItems)
            {
                if (!item.IsOnOverflow)
                {
                    var stretchItem = item as IStretchToolStripItem;
                    if (stretchItem != null && stretchItem.AutoStretch)
                    {
                        validStretchItems.Add(stretchItem);
                    }

                    // Every item not on the overflow is deducted, stretchable or not; overflowed
                    // items take no row space.
                    toolStripWidth -= item.Width + item.Margin.Horizontal;
                }
            }

            // A row already wider than the strip is left unchanged.
            if (toolStripWidth < 0)
            {
                return;
            }

            // Integer division: 100 spare pixels over three items gives 33 each with one pixel
            // unused; a single item gets all 100.
            if (validStretchItems.Count > 1)
            {
                toolStripWidth /= validStretchItems.Count;
            }

            // Now expand the items to fill up excess space
            foreach (var stretcheItem in validStretchItems)
            {
                var item = stretcheItem as ToolStripItem;
                item.Size = new System.Drawing.Size(item.Width + toolStripWidth, item.Height);
            }
        }
    }
}
