/*
 * Keeps a node's children with each child's Parent and Index in step with its position, so
 * LayerTreeNode can find siblings by Index. Inserting first takes a node away from any other
 * parent. Removing clears the node's Parent and sets its Index to -1.
 */
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews
{
    using System;
    using System.Collections.ObjectModel;

    public class LayerTreeNodeCollection : Collection<LayerTreeNode>
    {
        private LayerTreeNode parent;

        public LayerTreeNodeCollection(LayerTreeNode parent)
        {
            this.parent = parent;
        }

        protected override void ClearItems()
        {
            // Removing from the end one at a time sends every child through RemoveItem, so each
            // loses its Parent and Index; an empty collection does nothing.
            while (this.Count != 0)
            {
                this.RemoveAt(this.Count - 1);
            }
        }

        protected override void InsertItem(int index, LayerTreeNode item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            // A node that already belongs to this parent is not inserted again; the call does
            // nothing.
            if (item.Parent != this.parent)
            {
                if (item.Parent != null)
                {
                    item.Parent.Children.Remove(item);
                }

                item.Parent = this.parent;
                item.Index = index;
                // Later siblings shift up by one before the base insert. Example: inserting at 1
                // into a, b, c with indexes 0, 1, 2 gives b index 2 and c index 3.
                for (int i = index; i < this.Count; i++)
                {
                    this[i].Index++;
                }

                base.InsertItem(index, item);
            }
        }

        protected override void RemoveItem(int index)
        {
            LayerTreeNode item = this[index];
            item.Parent = null;
            item.Index = -1;

            for (int i = index + 1; i < this.Count; i++)
            {
                this[i].Index--;
            }

            base.RemoveItem(index);
        }

        protected override void SetItem(int index, LayerTreeNode item)
        {
            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.RemoveAt(index);
            if (item.Parent == this.parent)
            {
                this.Remove(item);
            }

            // The position is capped at Count because the removals may shorten the list. Example:
            // Count 3, index 2, item already at 0: two removals leave one child, so the item goes
            // in at 1.
            this.InsertItem(Math.Min(index, this.Count), item);
        }
    }
}
