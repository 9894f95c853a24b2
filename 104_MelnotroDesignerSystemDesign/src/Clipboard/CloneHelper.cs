/*
 * Clones drawing items, their descendants and their logical objects into another document while
 * keeping ids and parent links consistent. CloneItemsToDocument flattens the selection together
 * with its children, clones items parents first, and links each clone under the clone of its
 * parent. Old-to-new maps for item ids and note element ids are supplied by the caller and filled
 * as it goes. The logical-object map lives for one call, so a logical object shared by several
 * items is cloned once. New logical objects are handed to the caller's callback instead of being
 * added directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.LogicalServices;
using Melnotro.Designer.SystemDesign.LogicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;

namespace Melnotro.Designer.SystemDesign.Clipboard
{
    public static class CloneHelper
    {
        public static IEnumerable<DrawingDocumentItem> CloneItemsToDocument(IEnumerable<DrawingDocumentItem> sourceItems,
            DrawingDocument targetDocument,
            Dictionary<int, int> oldToNewIntIdsMap,
            Dictionary<string, string> oldToNewStringIdsMap,
            Action<BaseLogicalObject, LogicalDocument> addLogicalObjectMethod)
        {
            var newItems = new List<DrawingDocumentItem>();
            var oldToNewLogicalObjectMap = new Dictionary<BaseLogicalObject, BaseLogicalObject>();
            // Only hosts contribute children to the recursive selection; any other item
            // contributes none.
            Func<DrawingDocumentItem, List<DrawingDocumentItem>> select =
                item =>
                    item is ItemsHostDrawingDocumentItem
                        ? ((ItemsHostDrawingDocumentItem) item).Children
                        : new List<DrawingDocumentItem>();
            // Distinct drops repeats, such as a host and its child both being selected, since
            // cloning the same item twice would make the id map's Add throw.
            var items = sourceItems.RecursiveSelector(select).Distinct().ToList();
            // Sorting by depth clones parents before children, so a parent's new id is already in
            // the map. Example: module M at depth 0 and its entry E at depth 1 clone as M, then E.
            foreach (var item in items.OrderBy(i => GetDept(items, i)))
            {
                int newId;
                var newItem = CloneItemToDocument(item, targetDocument, oldToNewIntIdsMap, oldToNewLogicalObjectMap, addLogicalObjectMethod);
                // Only a parent cloned in this call is linked; for any other parent the linking
                // step is skipped.
                if (item.Parent != null && oldToNewIntIdsMap.TryGetValue(item.Parent.Id, out newId))
                {
                    var parent = newItems.FirstOrDefault(i => i.Id == newId);
                    // Hosts take the clone through AddChild, while other parents are only set on
                    // the clone's Parent.
                    if (parent is ItemsHostDrawingDocumentItem host)
                        host.AddChild(newItem);
                    else
                        newItem.Parent = parent;
                }
                newItems.Add(newItem);
                if (item.ItemType == DrawingDocumentItemType.Note)
                {
                    var oldNote = (NoteDocumentItem) item;
                    var newNote = (NoteDocumentItem) newItem;
                    // Note element ids are paired by index, which relies on the clone having the
                    // same elements in the same order; a repeated old id makes Add throw.
                    for (var i = 0; i < oldNote.Elements.Count; i++)
                    {
                        oldToNewStringIdsMap.Add(oldNote.Elements[i].Id, newNote.Elements[i].Id);
                    }
                }
            }
            return newItems;
        }

        /// <summary>
        ///     Gets the Depth of specific element in a tree list
        /// </summary>
        /// <param name="list">The list</param>
        /// <param name="person">The specific Element</param>
        /// <returns>The depth</returns>
        /// <remarks>The call is recursive and is limited by the depth of the tree</remarks>
        private static int GetDept(List<DrawingDocumentItem> list, DrawingDocumentItem person)
        {
            // A parent that is not in the list counts as a root; the list holds the recursive
            // selection, so an unselected host is not cloned.
            var parent = person.Parent == null ? null : list.FirstOrDefault(p => p == person.Parent);
            // Example: an entry whose module is in the list, and whose module has no parent in it,
            // gets 0 + 1 = 1.
            return parent == null ? 0 : GetDept(list, parent) + 1;
        }

        /// <summary>
        /// Clones one item and records its id pair. It then rebinds the clone's logical object, and
        /// for a LinkedProperty also its Source, to clones taken from the shared logical map.
        /// </summary>
        private static DrawingDocumentItem CloneItemToDocument(DrawingDocumentItem item,
            DrawingDocument targetDocument,
            Dictionary<int, int> oldToNewIdsMap,
            Dictionary<BaseLogicalObject, BaseLogicalObject> oldToNewLogicalObjectMap,
            Action<BaseLogicalObject, LogicalDocument> addLogicalObjectMethod)
        {
            var newItem = item.CloneToDocument(targetDocument);
            oldToNewIdsMap.Add(item.Id, newItem.Id);
            if (item is ILogicalDataHolder logicalItem)
            {
                ((ILogicalDataHolder) newItem).LogicalObject = CloneLogicalObjectToDocument(logicalItem.LogicalObject, targetDocument.LogicalDocument, oldToNewLogicalObjectMap, addLogicalObjectMethod);
            }
            if (item.ItemType == DrawingDocumentItemType.LinkedProperty)
            {
                var linkedPropertyDocumentItem = (LinkedPropertyDocumentItem) item;
                if (linkedPropertyDocumentItem.Source != null)
                {
                    ((LinkedPropertyDocumentItem) newItem).Source =
                        CloneLogicalObjectToDocument(linkedPropertyDocumentItem.Source, targetDocument.LogicalDocument, oldToNewLogicalObjectMap, addLogicalObjectMethod);
                }
            }
            return newItem;
        }

        private static BaseLogicalObject CloneLogicalObjectToDocument(BaseLogicalObject obj,
            LogicalDocument targetDocument,
            Dictionary<BaseLogicalObject, BaseLogicalObject> oldToNewLogicalObjectMap,
            Action<BaseLogicalObject, LogicalDocument> addMethod)
        {
            // A hit returns the clone already made, so items that share a logical object share one
            // clone and the add callback runs once per object.
            if (oldToNewLogicalObjectMap.TryGetValue(obj, out var newObj))
            {
                return newObj;
            }
            // CloneRecursive gets the target's id generator and the shared map.
            newObj = obj.CloneRecursive(targetDocument.GenObjectId, oldToNewLogicalObjectMap);
            addMethod(newObj, targetDocument);
            return newObj;
        }
    }
}
