/*
 * Indexes surface objects by their bounding boxes in a region quadtree over an integer rectangle,
 * so point and box hit tests only inspect nodes whose area can hold a match. Add routes an object
 * down to the deepest child that wholly contains it, and objects that straddle a midline stay in
 * the parent. A leaf splits into four equal children once it holds more than 16 objects, up to 32
 * levels deep. The CollidesWith queries collect candidates from the nodes along the query path,
 * then keep only those whose own Intersect test succeeds.
 */
using System.Collections.Generic;
using Melnotro.Sch.Core.Design;
using Melnotro.Sch.Core.DesignUtils;
using Melnotro.Sch.Core.Model;

namespace Melnotro.Sch.Core.Utils
{
    public class QuadTree<T> where T : ISurfaceObject
    {
        /// <summary>
        /// Objects stored at this node. A leaf holds all of its objects here, while an inner node
        /// holds only those that cross one of its midlines.
        /// </summary>
        private readonly List<T> objects = new List<T>();
        private readonly int level;
        private readonly int x;
        private readonly int y;
        private readonly int width;
        private readonly int height;
        /// <summary>
        /// Children are indexed by Node. All four are null in a leaf and all four are set after
        /// Split, so IsLeaf only needs to check slot 0.
        /// </summary>
        private readonly QuadTree<T>[] nodes;
        private const int ObjectsMax = 16;
        private const int LevelsMax = 32;

        /// <summary>
        /// Converts corner bounds to an origin plus a size at level 0; for example (10, 20, 110,
        /// 70) gives a 100 by 50 root at (10, 20).
        /// </summary>
        public QuadTree(int minX, int minY, int maxX, int maxY) : this(0, minX, minY, maxX - minX, maxY - minY)
        {
        }

        private QuadTree(int level, int x, int y, int width, int height)
        {
            this.level = level;
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
            this.nodes = new QuadTree<T>[4];
        }

        enum Node
        {
            eTopRight,
            eTopLeft,
            eBottomLeft,
            eBottomRight
        }
        
        private void Split()
        {
            // Each child is half the parent's size and sits at the origin or the origin plus a
            // half, where bottom means smaller Y. A 100 by 50 node at (0, 0) yields 50 by 25
            // children at (0,0), (50,0), (0,25) and (50,25).
            int xHalf = this.width / 2;
            int yHalf = this.height / 2;
            nodes[(int) Node.eBottomRight] = new QuadTree<T>(this.level+1, this.x+xHalf, this.y, xHalf, yHalf);
            nodes[(int) Node.eBottomLeft] = new QuadTree<T>(this.level+1, this.x, this.y, xHalf, yHalf);
            nodes[(int) Node.eTopLeft] = new QuadTree<T>(this.level+1, this.x, this.y+yHalf, xHalf, yHalf);
            nodes[(int) Node.eTopRight] = new QuadTree<T>(this.level+1, this.x+xHalf, this.y+yHalf, xHalf, yHalf);
        }
        
        public bool IsLeaf()
        {
            return nodes[0] == null;
        }

        public void Add(T obj)
        {
            // An inner node first tries to hand the object to a child. A null from
            // GetSubNodeForAdd means the object straddles a midline, so it is kept here.
            if (!IsLeaf())
            {
                var subNode = GetSubNodeForAdd(obj);
                if (subNode != null)
                {
                    subNode.Add(obj);
                    return;
                }
            }

            objects.Add(obj);
            // Once a node holds 17 or more objects below the depth cap, it splits if it is still a
            // leaf, then pushes down whatever now fits wholly inside one child.
            if (objects.Count > ObjectsMax && level < LevelsMax)
            {
                if (IsLeaf())
                {
                    Split();
                }

                // Walks backwards so that RemoveAt does not shift entries that have not been
                // visited yet.
                for (int i = objects.Count - 1; i >= 0; i--)
                {
                    var subNode = this.GetSubNodeForAdd(objects[i]);
                    if (subNode != null)
                    {
                        subNode.Add(objects[i]);
                        objects.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the child that fully contains the box, or null when the box touches or crosses a
        /// midline or this node is a leaf. With x = 0 and width 100 the midline is 50. A box from
        /// 10 to 40 goes left, one from 50 to 80 goes right, and one from 40 to 60, or one ending
        /// exactly at 50, gets null.
        /// </summary>
        private QuadTree<T> GetSubNodeForAdd(ISurfaceObject box)
        {
            QuadTree<T> subNode = null;
            int xMid = this.x + this.width/2;
            int yMid = this.y + this.height/2;
            bool leftQuadrant = box.Max.X < xMid;
            bool rightQuadrant = box.Min.X >= xMid;
            bool bottomQuadrant = box.Max.Y < yMid;
            bool topQuadrant = box.Min.Y >= yMid;
            if (leftQuadrant)
            {
                if (bottomQuadrant)
                {
                    subNode = nodes[(int) Node.eBottomLeft];
                }
                else if (topQuadrant)
                {
                    subNode = nodes[(int) Node.eTopLeft];
                }
            }
            else if (rightQuadrant)
            {
                if (bottomQuadrant)
                {
                    subNode = nodes[(int) Node.eBottomRight];
                }
                else if (topQuadrant)
                {
                    subNode = nodes[(int) Node.eTopRight];
                }
            }

            return subNode;
        }
        
        /// <summary>
        /// Follows the same routing as Add, so the object's Min and Max must be the same as when it
        /// was added for the search to reach the node that holds it. An object that is not found is
        /// left where it is, because List.Remove just returns false.
        /// </summary>
        public void Remove(T obj)
        {
            if (!IsLeaf())
            {
                var subNode = this.GetSubNodeForAdd(obj);
                if (subNode != null)
                {
                    subNode.Remove(obj);
                    return;
                }
            }

            objects.Remove(obj);
        }

        /// <summary>
        /// Gathers every object on the single root-to-leaf path that contains the point, then drops
        /// those whose exact Intersect test fails.
        /// </summary>
        public List<T> CollidesWith(Point point)
        {
            var result = new List<T>();
            RetrieveInternal(point, result);
            for (int i = result.Count - 1; i >= 0; i--)
            {
                if (!result[i].Intersect(point))
                {
                    result.RemoveAt(i);
                }
            }

            return result;
        }

        /// <summary>
        /// For a box, the candidates come from every child the box overlaps rather than from one
        /// path, and they are then filtered in the same way.
        /// </summary>
        public List<T> CollidesWith(Box2 box)
        {
            var result = new List<T>();
            RetrieveInternal(box, result);
            for (int i = result.Count - 1; i >= 0; i--)
            {
                if (!result[i].Intersect(box))
                {
                    result.RemoveAt(i);
                }
            }

            return result;
        }

        private void RetrieveInternal(Box2 box, List<T> list)
        {
            list.AddRange(objects);
            if (!IsLeaf())
            {
                foreach (var node in GetCollideNodes(box))
                {
                    node.RetrieveInternal(box, list);
                }
            }
        }

        /// <summary>
        /// Picks every child whose half the box reaches, so a box crossing both midlines returns
        /// all four. With both midlines at 50, a box from (40, 10) to (60, 20) yields bottom-left
        /// and bottom-right.
        /// </summary>
        private IEnumerable<QuadTree<T>> GetCollideNodes(Box2 box)
        {
            var nodes = new List<QuadTree<T>>(4);
            int xMid = this.x + this.width/2;
            int yMid = this.y + this.height/2;
            bool bottomQuadrant = box.Min.Y < yMid;
            bool topQuadrant = box.Max.Y >= yMid;
            if (box.Min.X < xMid)
            {
                if (bottomQuadrant)
                {
                    nodes.Add(this.nodes[(int) Node.eBottomLeft]);
                }
                if (topQuadrant)
                {
                    nodes.Add(this.nodes[(int) Node.eTopLeft]);
                }
            }

            if (box.Max.X >= xMid)
            {
                if (bottomQuadrant)
                {
                    nodes.Add(this.nodes[(int) Node.eBottomRight]);
                }
                if (topQuadrant)
                {
                    nodes.Add(this.nodes[(int) Node.eTopRight]);
                }
            }

            return nodes;
        }

        private void RetrieveInternal(Point point, List<T> list)
        {
            list.AddRange(objects);
            // On a leaf every child slot is null, so GetSubNode returns null and the recursion
            // stops.
            var targetNode = GetSubNode(point);
            if (targetNode != null)
            {
                targetNode.RetrieveInternal(point, list);
            }
        }
        
        private QuadTree<T> GetSubNode(Point point)
        {
            QuadTree<T> subNode = null;
            int xMid = this.x + this.width / 2;
            int yMid = this.y + this.height / 2;
            bool bottomQuadrant = point.Y < yMid;
            bool topQuadrant = point.Y >= yMid;
            if (point.X < xMid)
            {
                if (bottomQuadrant)
                {
                    subNode = nodes[(int) Node.eBottomLeft];
                }
                else if (topQuadrant)
                {
                    subNode = nodes[(int) Node.eTopLeft];
                }
            }
            else if (point.X >= xMid)
            {
                if (bottomQuadrant)
                {
                    subNode = nodes[(int) Node.eBottomRight];
                }
                else if (topQuadrant)
                {
                    subNode = nodes[(int) Node.eTopRight];
                }
            }

            return subNode;
        }

        /// <summary>
        /// Builds a text listing of the nodes that hold objects, indented two spaces per level.
        /// Each object is shown with its bounds, or as a single point when Min equals Max. Every
        /// node adds a trailing newline, whether it is empty or not.
        /// </summary>
        public string Dump()
        {
            string result = string.Empty;
            if (objects.Count != 0)
            {
                result += new string(' ', level * 2);
                result += $"T({level}):{x},{y} -> {x+width},{y+height}:\n";
                foreach (var obj in objects)
                {
                    result += new string(' ', level*2 + 1);
                    if (obj.Min == obj.Max)
                    {
                        result += $"{obj.Min} -> {obj}\n";
                    }
                    else
                    {
                        result += $"({obj.Min},{obj.Max}) -> {obj}\n";
                    }
                }
            }
    
            if (!IsLeaf())
            {
                foreach (var subTree in nodes)
                {
                    result += subTree.Dump();
                }
            }
    
            result += "\n";
            return result;
        }
        
        /// <summary>
        /// Replaces the four children with new empty nodes, which drops everything stored below,
        /// then empties this node's own list. Afterwards the node is no longer a leaf.
        /// </summary>
        public void Clear()
        {
            Split();
            objects.Clear();
        }
    }
}
