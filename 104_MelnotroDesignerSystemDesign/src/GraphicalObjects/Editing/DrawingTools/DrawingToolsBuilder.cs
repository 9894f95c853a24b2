/*
 * Lets an interactive drawing tool create temporary connection lines and points on a page, delete
 * items, and snapshot chosen properties of existing items. It does this without committing
 * anything. Each created or deleted item is logged in a DrawingToolWatcher together with its host,
 * and ReleaseDrawingTools uses that log to take created items off the page and put deleted ones
 * back. Snapshots live in a dictionary keyed by the original item and are written back by
 * RestoreItem or RestoreItems. The two imported services are not set by the constructor, so the
 * instance must be composed before items are created or saved.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.Interfaces;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Infrastructure.Commands.PropertySets;
using Melnotro.Infrastructure.ObjectPropertyAccession;

#endregion

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Editing.DrawingTools
{
    public class DrawingToolsBuilder
    {
        private readonly DrawingToolWatcher drawingToolWatcher = new DrawingToolWatcher();
        /// <summary>
        /// Maps each original item to the property values captured the first time it was saved; the
        /// stored sets are PropertySet&lt;ConnectionDocumentItem&gt; or
        /// PropertySet&lt;ConnectionPointDocumentItem&gt;.
        /// </summary>
        private readonly Dictionary<DrawingDocumentItem, IPropertySet> savedByDrawingTools = new Dictionary<DrawingDocumentItem, IPropertySet>();

        [Import]
        private IPrimitiveDefaultsService primitiveDefaults;

        [Import]
        private IPropertyAccessorProvider propertyAccesor;

        public DrawingToolsBuilder(DrawingDocumentPage page)
        {
            this.Page = page;
        }

        /// <summary>
        /// Comes from the net log, so an item created and then passed to DeleteItem appears in
        /// neither this nor DeleteItems.
        /// </summary>
        public IEnumerable<DrawingDocumentItem> NewItems => drawingToolWatcher.Actions.Where(a => a.ActionType == DrawingToolActionType.Add).Select(c => c.Item);

        public IEnumerable<DrawingDocumentItem> DeleteItems => drawingToolWatcher.Actions.Where(a => a.ActionType == DrawingToolActionType.Remove).Select(c => c.Item);

        public DrawingDocumentPage Page { get; }

        public IReadOnlyDictionary<DrawingDocumentItem, IPropertySet> SavedItems => savedByDrawingTools;

        public void DeleteItem(DrawingDocumentItem item)
        {
            // Both calls read item.Parent before RemoveItem sets it to null, so the logged parent
            // is the host that ReleaseDrawingTools puts the item back into.
            this.drawingToolWatcher.RegisterRemove(item, item.Parent);

            this.RemoveItem(item, item.Parent);
        }

        public ConnectionDocumentItem CreateConnectionLine(ConnectionPointDocumentItem point1, ConnectionPointDocumentItem point2, ConnectionDrawingItemTypes connectionDrawingType, ConnectionDocumentItem branch)
        {
            var line = new ConnectionDocumentItem(Page.Document.GenItemId(), connectionDrawingType, true)
                       {
                           Document = Page.Document,
                           FirstPoint = point1,
                           SecondPoint = point2
                       };

            // Called only after the initializer has set both endpoints.
            line.InvalidateDirection();

            // Logged before attaching; a null branch, or one that is not an
            // ItemsHostDrawingDocumentItem, puts the line on the page without a host.
            this.drawingToolWatcher.RegisterAdd(line, branch);

            this.AddItem(line, branch);

            // User defaults are applied after the item is already on the page.
            this.primitiveDefaults.SetUserDefaultsToPrimitive(line);

            return line;
        }

        public ConnectionPointDocumentItem CreateConnectionPoint(Point position, Vector direction, DrawingDocumentItem pinItem, ConnectionDrawingItemTypes connectionDrawingType, ConnectionDocumentItem branch, RT_SystemDesign.ECO.TSdConnectionType connectionType = RT_SystemDesign.ECO.TSdConnectionType.Integral)
        {
            // Not selectable and flagged as being created, so it is a tool-owned point, not a
            // finished one.
            var newConnectionPoint = new ConnectionPointDocumentItem(Page.Document.GenItemId(), connectionDrawingType)
                                     {
                                         Position = position,
                                         Direction = direction,
                                         PinItem = pinItem,
                                         Selectable = false,
                                         IsCreating = true,
                                         ConnectionType = connectionType,
                                         Document = Page.Document
                                     };

            this.drawingToolWatcher.RegisterAdd(newConnectionPoint, branch);

            this.AddItem(newConnectionPoint, branch);

            this.primitiveDefaults.SetUserDefaultsToPrimitive(newConnectionPoint);

            return newConnectionPoint;
        }

        /// <summary>
        /// Throws KeyNotFoundException for an unsaved item; the cast assumes T is exactly the type
        /// the item was saved as.
        /// </summary>
        public PropertySet<T> GetSavedState<T>(T original) where T : DrawingDocumentItem => (PropertySet<T>) savedByDrawingTools[original];

        public TValue GetSavedValue<T, TValue>(T original, System.Linq.Expressions.Expression<Func<T, TValue>> propertyExpression) where T : DrawingDocumentItem => this.GetSavedState(original).GetValue(propertyExpression);

        public bool IsNewCreatedTool(DrawingDocumentItem item) => this.drawingToolWatcher.HasAction(item, DrawingToolActionType.Add);

        public void ReleaseDrawingTools()
        {
            // Net adds are removed and net removes re-added under their logged parent; Edit
            // entries are ignored, and the watcher log itself is not cleared.
            foreach (var action in drawingToolWatcher.Actions)
            {
                if (action.ActionType == DrawingToolActionType.Add)
                {
                    RemoveItem(action.Item, action.Parent);
                }

                if (action.ActionType == DrawingToolActionType.Remove)
                {
                    AddItem(action.Item, action.Parent);
                }
            }

            // Snapshots are discarded without being applied, so RestoreItems must run before this
            // if originals should get their saved values back.
            savedByDrawingTools.Clear();
        }

        /// <summary>
        /// Same lookup and cast rules as GetSavedState: the item must have been saved, as exactly
        /// T.
        /// </summary>
        public void RestoreItem<T>(T item) where T : DrawingDocumentItem => ((PropertySet<T>) savedByDrawingTools[item]).ApplyTo(item);

        public void RestoreItems()
        {
            // Each set writes back only the properties it traced; dictionary order decides which
            // item is restored first.
            foreach (var item in savedByDrawingTools)
            {
                var originalItem = item.Key;
                var savedState = item.Value;

                savedState.ApplyTo(originalItem);
            }
        }

        public void SaveConnectionLine(ConnectionDocumentItem connection)
        {
            // The first snapshot wins: later calls leave it unchanged, so it reflects the state
            // before the first change made after saving.
            if (!savedByDrawingTools.ContainsKey(connection))
            {
                var propertySetState = propertyAccesor.CreatePropertySet<ConnectionDocumentItem>();

                propertySetState.Trace(c => c.FirstPoint);
                propertySetState.Trace(c => c.SecondPoint);
                propertySetState.Trace(c => c.IsEditingPoints);
                propertySetState.Trace(c => c.IsCreating);
                propertySetState.Trace(c => c.IsError);
                propertySetState.Trace(c => c.ConnectionItemType);

                propertySetState.Store(connection);

                savedByDrawingTools[connection] = propertySetState;

                // Endpoints are saved too so that restoring the line also restores where its
                // points were; already saved points are skipped, and a null endpoint makes
                // ContainsKey throw ArgumentNullException.
                this.SaveConnectionPoint(connection.FirstPoint);
                this.SaveConnectionPoint(connection.SecondPoint);
            }
        }

        public void SaveConnectionPoint(ConnectionPointDocumentItem connectionPoint)
        {
            if (!savedByDrawingTools.ContainsKey(connectionPoint))
            {
                var propertySetState = propertyAccesor.CreatePropertySet<ConnectionPointDocumentItem>();

                propertySetState.Trace(p => p.Position);
                propertySetState.Trace(p => p.Direction);
                propertySetState.Trace(p => p.PinItem);
                propertySetState.Trace(c => c.ConnectionItemType);

                propertySetState.Store(connectionPoint);

                this.savedByDrawingTools[connectionPoint] = propertySetState;
            }
        }

        public void SaveItem<T>(T item) where T : DrawingDocumentItem
        {
            // Dispatches on the compile-time T, not the runtime type. For example,
            // SaveItem<DrawingDocumentItem>(point) throws NotImplementedException even though
            // point is a ConnectionPointDocumentItem.
            if (typeof(T) == typeof(ConnectionPointDocumentItem))
            {
                this.SaveConnectionPoint(item as ConnectionPointDocumentItem);
            }
            else if (typeof(T) == typeof(ConnectionDocumentItem))
            {
                this.SaveConnectionLine(item as ConnectionDocumentItem);
            }
            else
            {
                throw new NotImplementedException($"Type of {item.GetType()} not implemented yet");
            }
        }

        private void RemoveItem(DrawingDocumentItem item, DrawingDocumentItem parent)
        {
            // If parent is null or not a host, only the page removal happens and item.Parent is
            // left as it was.
            if (parent is ItemsHostDrawingDocumentItem)
            {
                ((ItemsHostDrawingDocumentItem) parent).RemoveChild(item);
                item.Parent = null;
            }

            Page.Remove(item);
        }

        private void AddItem(DrawingDocumentItem item, DrawingDocumentItem parent)
        {
            // If parent is null or not a host, the item goes on the page only and its Parent is
            // not set.
            if (parent is ItemsHostDrawingDocumentItem)
            {
                ((ItemsHostDrawingDocumentItem) parent).AddChild(item);
                item.Parent = parent;
            }

            Page.Add(item);
        }
    }
}
