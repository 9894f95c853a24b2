/*
 * Wraps a single root QuadTreeNode that covers the rectangle given at construction. Insert, Query,
 * ForEach and Count all forward to that root, so subdivision and the handling of items outside the
 * rectangle happen in the node.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.Implementation.Math.QuadTree;

namespace Melnotro.Designer.SdDrawing.Implementation.Math.QuadTree
{
    public class QuadTree<T> where T : IHasBounds
    {
        #region Delegates

        /// <summary>
        /// The callback that ForEach passes to the root receives nodes, not items.
        /// </summary>
        public delegate void QTAction(QuadTreeNode<T> obj);

        #endregion

        private readonly System.Windows.Rect rectangle;
        private readonly QuadTreeNode<T> root;

        public QuadTree(System.Windows.Rect rectangle)
        {
            this.rectangle = rectangle;
            root = new QuadTreeNode<T>(this.rectangle);
        }

        public int Count => root.Count;

        #region Public Methods and Operators

        public void Insert(T item)
        {
            root.Insert(item);
        }

        public List<T> Query(System.Windows.Rect area)
        {
            return root.Query(area);
        }

        public void ForEach(QTAction action)
        {
            root.ForEach(action);
        }

        #endregion
    }
}
