/*
 * Builds a tree of drawable items in which each group owns a list of items and a list of child
 * groups, and links back to its parent. Draw writes the items first, each wrapped in its own clip
 * when it has one, then recurses into the child groups, all between BeginGroup and EndGroup under
 * this group's id. Combined bounds are cached through checkedBounds and hasBounds, and
 * BoundsChanged invalidates that cache by climbing the parent chain. groupsCache indexes direct
 * children by id for lookups, and Clear disposes every item in the subtree.
 */
using System.Collections.Generic;
using System.Linq;
using SharpDX.Mathematics.Interop;

namespace Melnotro.GeometryMaker.GeometryItem
{
    public class GeometryItemsGroup
    {
        /// <summary>
        /// Null for the root; used to pass invalidation upward and by HasParent.
        /// </summary>
        private GeometryItemsGroup parent;
        private RawRectangleF bounds;
        private bool hasBounds;
        /// <summary>
        /// True once GetBounds has computed bounds, so the bounds and hasBounds fields hold a valid
        /// result.
        /// </summary>
        private bool checkedBounds;
        /// <summary>
        /// Indexes direct children only, by GroupId; Dictionary.Add in AddGroup throws if a sibling
        /// already uses the id.
        /// </summary>
        private Dictionary<string, GeometryItemsGroup> groupsCache = new Dictionary<string, GeometryItemsGroup>();

        protected List<GeometryItemBase> Items { get; } = new List<GeometryItemBase>();
        protected List<GeometryItemsGroup> Groups { get; } = new List<GeometryItemsGroup>();

        public GeometryItemsGroup(GeometryItemsGroup parent, string id)
        {
            GroupId = id;
            this.parent = parent;
        }

        public string GroupId { get; set; }
        public bool IsEmpty { get { return Items.Count == 0 && Groups.Count == 0; } }

        public void AddItem(GeometryItemBase item)
        {
            Items.Add(item);
            BoundsChanged();
        }

        public GeometryItemsGroup AddGroup(string id)
        {
            var group = new GeometryItemsGroup(this, id);
            Groups.Add(group);
            groupsCache.Add(group.GroupId, group);
            BoundsChanged();
            return group;
        }

        /// <summary>
        /// Invalidation stops at a group that is already unchecked. A parent caches bounds only
        /// after computing every child's bounds, so the ancestors of an unchecked child hold
        /// nothing cached that depends on it.
        /// </summary>
        public void BoundsChanged()
        {
            if (checkedBounds)
            {
                checkedBounds = false;
                hasBounds = false;
                parent?.BoundsChanged();
            }
        }

        /// <summary>
        /// Walks the ancestors recursively, nearest first, and ignores this group's own id.
        /// </summary>
        public bool HasParent(string id)
        {
            if (parent == null)
                return false;
            if (parent.GroupId == id)
                return true;
            return parent.HasParent(id);
        }

        /// <summary>
        /// Looks only at direct children; returns null when none has the id.
        /// </summary>
        public GeometryItemsGroup FindChild(string id)
        {
            GeometryItemsGroup result;
            if (groupsCache.TryGetValue(id, out result))
                return result;
            return null;
        }

        public void ClearCache()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].ClearCache();
            }
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].ClearCache();
            }
        }

        public void Draw(I2DGraphics graphics, RawRectangleF drawRect, float zoom)
        {
            // An empty group writes nothing, not even the BeginGroup/EndGroup pair.
            if (Items.Count == 0 && Groups.Count == 0)
                return;
            graphics.BeginGroup(GroupId);
            {
                for (int i = 0; i < Items.Count; i++)
                {
                    var item = Items[i];
                    if (item.Clip != null)
                    {
                        var clip = item.Clip.Value;
                        // Disposing the handle returned by PushClip ends the clip right after this
                        // item, so each clip covers only its own item.
                        using (graphics.PushClip(clip.Left, clip.Top, clip.Right, clip.Bottom))
                        {
                            item.Draw(graphics, drawRect, zoom);
                        }
                    }
                    else
                    {
                        item.Draw(graphics, drawRect, zoom);
                    }
                }
                for (int i = 0; i < Groups.Count; i++)
                {
                    Groups[i].Draw(graphics, drawRect, zoom);
                }
            }
            graphics.EndGroup();
        }

        public bool GetBounds(out RawRectangleF result)
        {
            // Items are merged first, then child groups; a child that reports no bounds is
            // skipped. With no items and no bounded child, hasBounds stays false and callers
            // should ignore result.
            if (!checkedBounds)
            {
                if (Items.Count > 0)
                {
                    bounds = Items[0].GetBounds();
                    for (int i = 1; i < Items.Count; i++)
                    {
                        bounds = RawRectangleFHelper.Union(bounds, Items[i].GetBounds());
                    }
                    hasBounds = true;
                }
                for (int i = 0; i < Groups.Count; i++)
                {
                    RawRectangleF groupBounds;
                    if (Groups[i].GetBounds(out groupBounds))
                    {
                        if (hasBounds)
                        {
                            bounds = RawRectangleFHelper.Union(bounds, groupBounds);
                        }
                        else
                        {
                            bounds = groupBounds;
                            hasBounds = true;
                        }
                    }
                }
                checkedBounds = true;
            }
            result = bounds;
            return hasBounds;
        }

        /// <summary>
        /// Checks this group's own id, then the direct children through groupsCache, then searches
        /// each child subtree depth-first in list order; the first match wins. With
        /// iterateAllLevels false, only the first two checks run.
        /// </summary>
        public GeometryItemsGroup FindGroup(string id, bool iterateAllLevels = true)
        {
            if (id == GroupId)
                return this;
            if (groupsCache.ContainsKey(id))
            {
                return groupsCache[id];
            }

            if (!iterateAllLevels)
            {
                return null;
            }

            GeometryItemsGroup result = null;
            for (int i = 0; i < Groups.Count; i++)
            {
                // The recursive call always searches all levels, whatever this call was given.
                result = Groups[i].FindGroup(id);
                if (result != null)
                    break;
            }
            return result;
        }

        /// <summary>
        /// Removes only the first direct child with that id, after clearing its subtree so its
        /// items are disposed; an unknown id does nothing.
        /// </summary>
        public void DeleteChild(string groupId)
        {
            for (int i = 0; i < Groups.Count; i++)
            {
                if (Groups[i].GroupId == groupId)
                {
                    Groups[i].Clear();
                    Groups.RemoveAt(i);
                    groupsCache.Remove(groupId);
                    BoundsChanged();
                    return;
                }
            }
        }

        public void MakeTransparent(byte alpha)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].MakeTransparent(alpha);
            }
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].MakeTransparent(alpha);
            }
        }

        /// <summary>
        /// Disposes every item in the subtree, recursively clears the child groups before dropping
        /// them, and invalidates bounds up the parent chain.
        /// </summary>
        public void Clear()
        {
            BoundsChanged();
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].Dispose();
            }
            Items.Clear();
            for (int i = 0; i < Groups.Count; i++)
            {
                Groups[i].Clear();
            }
            Groups.Clear();
            groupsCache.Clear();
        }
    }
}
