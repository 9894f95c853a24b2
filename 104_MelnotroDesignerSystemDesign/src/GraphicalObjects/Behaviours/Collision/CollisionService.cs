/*
 * Finds and caches collision points for the items on a page. A page is computed by collecting all
 * collider behaviours of its items, sizing a quad tree to their combined bounds, and testing once
 * each pair the tree groups together; the points are stored under each item involved.
 * HasCollisions and GetCollisions recompute a page only while isInvalid is set and validPages does
 * not hold the same exclude rules for that page; otherwise they read collisionDictionary.
 * GetBounds works apart from the cache and yields the bounds between two given items' colliders.
 */
using Melnotro.Designer.SdDrawing.Implementation.Math.QuadTree;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.Composition;
using System.Windows;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Collision
{
    /// <summary>
    /// Caches collision points per page and per item. Results are rebuilt lazily on the next query
    /// after InvalidateCollisions, or by a query with other excludeRules than the cache was built with.
    /// </summary>
    [Export(typeof(ICollisionService))]
    public class CollisionService : ICollisionService
    {
        /// <summary>
        /// Starts false and is only ever set to true, by InvalidateCollisions; until that first
        /// call no page is computed and queries find no collisions.
        /// </summary>
        private bool isInvalid;
        /// <summary>
        /// Maps each page to the exclude rules its cached entries were built with; a page missing
        /// here is recomputed on its next query.
        /// </summary>
        private readonly Dictionary<DrawingDocumentPage, string[]> validPages = new Dictionary<DrawingDocumentPage, string[]>();
        /// <summary>
        /// Maps page to item to that item's collision points; items with no collisions have no
        /// entry at all.
        /// </summary>
        private readonly Dictionary<DrawingDocumentPage, Dictionary<DrawingDocumentItem, List<CollisionPoint>>> collisionDictionary = new Dictionary<DrawingDocumentPage, Dictionary<DrawingDocumentItem, List<CollisionPoint>>>();

        public bool HasCollisions(DrawingDocumentItem item, bool ignoreChildren = false)
        {
            // An empty rule array is a cache key of its own, so alternating calls with and without
            // rules recompute the page each time.
            return HasCollisionsInternal(item, ignoreChildren, CollectionHelper.Empty<string>());
        }

        bool ICollisionService.HasCollisions(DrawingDocumentItem item, bool ignoreChildren, string[] excludeRules)
        {
            return HasCollisionsInternal(item, ignoreChildren, excludeRules);
        }

        public CollisionPoint[] GetCollisions(DrawingDocumentItem item)
        {
            return GetCollisions(item, CollectionHelper.Empty<string>());
        }

        /// <summary>
        /// Reads the item's cached list, but first, when the item hosts children and ignoreChildren
        /// is false, asks the same of each child, depth-first.
        /// </summary>
        private bool HasCollisionsInternal(DrawingDocumentItem item, bool ignoreChildren, string[] excludeRules)
        {
            // Items with no page cannot be computed and report no collisions.
            if (item?.Page == null)
            {
                return false;
            }

            if (isInvalid && !IsCached(item.Page, excludeRules))
            {
                CalculateCollisions(item.Page, excludeRules);
            }

            // ignoreChildren stays false in the recursive call, so grandchildren are searched too,
            // and the first colliding descendant returns true without the rest being checked.
            if (!ignoreChildren && item is ItemsHostDrawingDocumentItem)
            {
                foreach (var childItem in ((ItemsHostDrawingDocumentItem)item).Children)
                {
                    if (HasCollisionsInternal(childItem, ignoreChildren, excludeRules))
                    {
                        return true;
                    }
                }
            }

            // No entry means nothing was recorded for the item, either because it collides with
            // nothing or because its page has not been computed.
            if (!collisionDictionary.ContainsKey(item.Page) || !collisionDictionary[item.Page].ContainsKey(item))
            {
                return false;
            }

            return collisionDictionary[item.Page][item].Count > 0;
        }

        /// <summary>
        /// The cached result of a page is used only if it was built with the same excludeRules.
        /// </summary>
        private bool IsCached(DrawingDocumentPage page, string[] excludeRules)
        {
            // SequenceEqual compares in order, so rules given as b,a do not match a cache built
            // with a,b, and the page is recomputed.
            return validPages.TryGetValue(page, out var rules) && rules.SequenceEqual(excludeRules);
        }

        public CollisionPoint[] GetCollisions(DrawingDocumentItem item, string[] excludeRules)
        {
            if (item?.Page == null)
            {
                return EmptyCollisionPoints;
            }

            if (isInvalid && !IsCached(item.Page, excludeRules))
            {
                CalculateCollisions(item.Page, excludeRules);
            }

            // ToArray hands back a copy, so callers cannot change the cached list.
            return !collisionDictionary.ContainsKey(item.Page) || !collisionDictionary[item.Page].ContainsKey(item)
                ? EmptyCollisionPoints
                : collisionDictionary[item.Page][item].ToArray();
        }

        private static readonly CollisionPoint[] EmptyCollisionPoints = new CollisionPoint[0];

        public IEnumerable<Bounds> GetBounds(DrawingDocumentItem item, DrawingDocumentItem other)
        {
            return GetBounds(item, other, CollectionHelper.Empty<string>());
        }

        /// <summary>
        /// Lazy iterator: nothing runs until the result is enumerated. It pairs every collider of
        /// item with every collider of other, so 2 and 3 colliders mean 6 pairs. Unlike the page
        /// calculation, exclusion is tested only from item's side.
        /// </summary>
        public IEnumerable<Bounds> GetBounds(DrawingDocumentItem item, DrawingDocumentItem other, string[] excludeRules)
        {
            var colliderBehaviours = item.GetBehaviours<ColliderBehaviour>().Where(collider => collider != null).ToArray();
            var colliderBehavioursOther = other.GetBehaviours<ColliderBehaviour>().Where(collider => collider != null).ToArray();

            for (var i = 0; i < colliderBehaviours.Length; i++)
            {
                var behaviour = colliderBehaviours[i];
                for (var j = 0; j < colliderBehavioursOther.Length; j++)
                {
                    var behaviourOther = colliderBehavioursOther[j];

                    if (behaviour.IsCollisionExcluded(behaviourOther, excludeRules))
                    {
                        continue;
                    }

                    var bounds = behaviour.GetBounds(behaviourOther);
                    foreach (var bound in bounds)
                    {
                        yield return bound;
                    }
                }
            }
        }

        /// <summary>
        /// Leaves collisionDictionary as it is, so old points stay readable until a page is
        /// recomputed; clearing validPages makes the next query of any page rebuild it.
        /// </summary>
        public void InvalidateCollisions()
        {
            isInvalid = true;
            validPages.Clear();
        }

        private void CalculateCollisions(DrawingDocumentPage page, string[] excludeRules)
        {
            var colliders = page.Items.SelectMany(item => item.GetBehaviours<ColliderBehaviour>()).Where(collider => collider != null).ToArray();

            // The page's entries are cleared before the empty check, so a page with no colliders
            // ends up with no collisions. The page stays invalid in that case.
            ClearCollisions(page);

            if (colliders.Length == 0)
            {
                return;
            }

            var minX = double.MaxValue;
            var maxX = double.MinValue;
            var minY = double.MaxValue;
            var maxY = double.MinValue;

            for (var i = 0; i < colliders.Length; i++)
            {
                var bounds = colliders[i].Bounds;
                minX = Math.Min(minX, Math.Min(bounds.Left, bounds.Right));
                minY = Math.Min(minY, Math.Min(bounds.Top, bounds.Bottom));

                maxX = Math.Max(maxX, Math.Max(bounds.Left, bounds.Right));
                maxY = Math.Max(maxY, Math.Max(bounds.Top, bounds.Bottom));
            }

            // The tree area is the union padded by 1 on each side. Colliders spanning x 10 to 50
            // give an area starting at 9 and 42 wide, and even a single zero-size collider gets a
            // 2 by 2 area.
            var quadTree = new QuadTree<ColliderBehaviour>(new Rect(minX - 1, minY - 1, maxX - minX + 2, maxY - minY + 2));

            for (var i = 0; i < colliders.Length; i++)
            {
                quadTree.Insert(colliders[i]);
            }

            // Records the pairs already tested, keyed by the collider seen first. Both orders are
            // looked up, so each unordered pair is computed once even if the tree presents it from
            // several areas.
            var counted = new Dictionary<ColliderBehaviour, HashSet<ColliderBehaviour>>();
            quadTree.ForEach(area =>
            {
                var contents = area.Contents;
                var treeContents = area.SubTreeContents;

                for (var i = 0; i < contents.Count; i++)
                {
                    for (var j = 0; j < treeContents.Count; j++)
                    {
                        var current = contents[i];
                        var other = treeContents[j];

                        if (current == other)
                        {
                            continue;
                        }

                        if (counted.ContainsKey(current) && counted[current].Contains(other))
                        {
                            continue;
                        }

                        if (counted.ContainsKey(other) && counted[other].Contains(current))
                        {
                            continue;
                        }

                        if (!counted.ContainsKey(current))
                        {
                            counted[current] = new HashSet<ColliderBehaviour>();
                        }

                        counted[current].Add(other);

                        // Exclusion is checked in both directions inside the pair method, so a
                        // false result here would also come back for the swapped pair, which is
                        // therefore skipped.
                        var calculated = CalculateCollisions(page, current, other, excludeRules);
                        if (calculated)
                        {
                            CalculateCollisions(page, other, current, excludeRules);
                        }
                    }
                }
            });
            // Marked valid only after a full pass over a non-empty page.
            validPages[page] = excludeRules;
        }

        /// <summary>
        /// Records collider1's points against collider2 under collider1's container. Returns false
        /// only when either side excludes the other, and true even when no points were found.
        /// </summary>
        private bool CalculateCollisions(DrawingDocumentPage page, ColliderBehaviour collider1, ColliderBehaviour collider2, string[] excludeRules)
        {
            if (collider1.IsCollisionExcluded(collider2, excludeRules) || collider2.IsCollisionExcluded(collider1, excludeRules))
            {
                return false;
            }

            var collisionPoints = collider1.GetCollisions(collider2);
            if (collisionPoints.Length != 0)
            {
                // Only non-empty results create an entry, which is why an item without collisions
                // shows up in HasCollisions as a missing key.
                AddCollisions(page, collider1, collisionPoints);
            }
            return true;
        }

        /// <summary>
        /// Makes sure the page dictionary exists, which AddCollisions indexes without a check.
        /// </summary>
        private void ClearCollisions(DrawingDocumentPage page)
        {
            if (!collisionDictionary.ContainsKey(page))
            {
                collisionDictionary[page] = new Dictionary<DrawingDocumentItem, List<CollisionPoint>>();
            }
            else
            {
                collisionDictionary[page].Clear();
            }
        }

        private void AddCollisions(DrawingDocumentPage page, ColliderBehaviour collider, CollisionPoint[] collisionPoints)
        {
            var pageCollisions = collisionDictionary[page];
            // Points are keyed by the container item, so several colliders on one item add to the
            // same list.
            if (!pageCollisions.ContainsKey(collider.Container))
            {
                pageCollisions[collider.Container] = new List<CollisionPoint>();
            }

            pageCollisions[collider.Container].AddRange(collisionPoints);
        }
    }
}
