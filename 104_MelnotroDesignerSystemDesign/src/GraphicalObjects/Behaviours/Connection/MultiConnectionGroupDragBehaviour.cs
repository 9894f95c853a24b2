/*
 * Coordinates dragging of items attached to connection points: the items are grouped by connection
 * group and each group gets its own drag behaviour, chosen per group and given its imports.
 * Callers create an instance with BeginEdit, start dragging with one of the BeginDrag methods,
 * then call EndDrag and EndEdit, which fan out to every group behaviour; HasErrors combines the
 * behaviours' errors with collisions on the host.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.Interfaces.Graphics;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Behaviours.Connection
{
    public class MultiConnectionGroupDragBehaviour
    {
        /// <summary>
        /// One behaviour per connection group, keyed by the group; entries are only added, never
        /// removed.
        /// </summary>
        private readonly Dictionary<ConnectionGroupDrawingDocumentItem, IConnectionGroupDragBehaviour>
            groupDragBehaviours =
                new Dictionary<ConnectionGroupDrawingDocumentItem, IConnectionGroupDragBehaviour>();

        [Import]
        private IComponentCompositionService componentCompositionService;

        [Import]
        private ICollisionService collisionService;

        private ItemsHostDrawingDocumentItem host;

        public static MultiConnectionGroupDragBehaviour BeginEdit(
            IComponentCompositionService compositionService)
        {
            var instance = new MultiConnectionGroupDragBehaviour();
            // Imports are satisfied here because the collision and composition services are used
            // by later calls.
            compositionService.SatisfyImportsOnce(instance);

            return instance;
        }

        public void BeginDragItems(ItemsHostDrawingDocumentItem host,
            IEnumerable<DrawingDocumentItem> items, bool forceRebuildPath)
        {
            InitDragConnectionGroups(host, items, forceRebuildPath);
        }

        private void InitDragConnectionGroups(ItemsHostDrawingDocumentItem host,
            IEnumerable<DrawingDocumentItem> items, bool forceRebuildPath)
        {
            this.host = host;

            // Only the first drag start builds behaviours; later calls still replace the host used
            // by HasErrors but keep the existing groups.
            if (groupDragBehaviours.Count > 0)
                return;

            // Items without a connected point are dropped and the rest grouped by their point's
            // connection group.
            foreach (var group in items.Select(i =>
                new
                {
                    DrawingItem = i,
                    ConnectionPoint = GraphicConnectionHelper.GetConnectionPointConnected(i)
                }).Where(i => i.ConnectionPoint != null).GroupBy(i => i.ConnectionPoint.ConnectionGroup).ToArray())
            {
                if (groupDragBehaviours.ContainsKey(group.Key))
                    continue;

                var groupDragBehaviour = GetGroupPointDragBehaviour(host, group.Key, forceRebuildPath);
                groupDragBehaviour.BeginDragItems(host, group.Select(i => i.DrawingItem).ToArray());
                groupDragBehaviours[group.Key] = groupDragBehaviour;
            }
        }

        private IConnectionGroupDragBehaviour GetGroupPointDragBehaviour(ItemsHostDrawingDocumentItem host,
            ConnectionGroupDrawingDocumentItem @group, bool forceRebuildPath)
        {
            IConnectionGroupDragBehaviour iConnectionGroupDragBehaviour = null;

            var module = GraphicConnectionHelper.GetModules(@group).FirstOrDefault();
            // Shifting by delta is chosen only when no rebuild is forced, the group's first module
            // is the host itself and every module entry in the group belongs to it, as when
            // dragging a module whose connections only join its own entries; anything else uses
            // the branch behaviour.
            if (!forceRebuildPath && module != null && module == host &&
                GraphicConnectionHelper.GetModuleEntries(@group).All(c => c.Parent == module))
            {
                iConnectionGroupDragBehaviour = new ConnectionGroupDragByDeltaBehaviour();
            }
            else
            {
                iConnectionGroupDragBehaviour = new ConnectionGroupDragBranchBehaviour();
            }

            componentCompositionService.SatisfyImportsOnce(iConnectionGroupDragBehaviour);
            return iConnectionGroupDragBehaviour;
        }

        public void EndEdit(bool cancel = false)
        {
            ExecuteBehaviours(i => i.EndEdit(cancel));
        }

        public void BeginDragChildren<T>(ItemsHostDrawingDocumentItem host, bool forceRebuldPath = false)
            where T : DrawingDocumentItem
        {
            BeginDragItems(host, host.Children.OfType<T>(), forceRebuldPath);
        }

        public void BeginDragItem(ItemsHostDrawingDocumentItem host, bool forceRebuildPath = false)
        {
            BeginDragItems(host, new[] { host }, forceRebuildPath);
        }

        public void EndDrag()
        {
            // Collisions are invalidated after the behaviours finish dragging, and items are
            // validated only after that.
            ExecuteBehaviours(i => i.EndDrag());
            collisionService.InvalidateCollisions();
            ExecuteBehaviours(i => i.ValidateItems());
        }

        /// <summary>
        /// True if any group behaviour reports errors or the collision service finds collisions for
        /// the host.
        /// </summary>
        public bool HasErrors =>
            groupDragBehaviours.Any(b => b.Value.HasErrors) ||
            collisionService.HasCollisions(host, false);

        public void Invalidate()
        {
            ExecuteBehaviours(i => i.Invalidate());
        }

        private void ExecuteBehaviours(Action<IConnectionGroupDragBehaviour> action)
        {
            foreach (var behaviour in groupDragBehaviours)
            {
                action(behaviour.Value);
            }
        }
    }
}
