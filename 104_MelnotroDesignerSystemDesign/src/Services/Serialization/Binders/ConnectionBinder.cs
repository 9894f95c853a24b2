/*
 * Turns id references in deserialized connection data into object links between drawing items that
 * are already built. Each item is looked up by id in itemsCache, so every item, and every id it
 * points to, must be present before Bind runs; a missing id throws from the dictionary indexer.
 * Connection points get their pin, connection groups get their module entries and designator
 * point, and connections get their two end points.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;

namespace Melnotro.Designer.SystemDesign.Services.Serialization.Binders
{
    public class ConnectionBinder : IBinder
    {
        public bool CanBind(DrawingDocumentItemData dataObject)
        {
            return (dataObject is ConnectionPointDocumentData) 
				|| (dataObject is ConnectionGroupObjectData) 
				|| (dataObject is ConnectionDocumentItemData);
        }

        public void Bind(DrawingDocumentItemData dataObject, Dictionary<int, DrawingDocumentItem> itemsCache)
        {
            // Each type test runs on its own rather than in an else chain, so an object that
            // matches several data types is bound once for each match.
            if (dataObject is ConnectionPointDocumentData)
                BindConnectionPointsData((ConnectionPointDocumentData)dataObject, itemsCache);

            if (dataObject is ConnectionGroupObjectData)
                BindConnectionGroupObjectData((ConnectionGroupObjectData)dataObject, itemsCache);

            if (dataObject is ConnectionDocumentItemData)
                BindConnectionData((ConnectionDocumentItemData)dataObject, itemsCache);
        }

        private void BindConnectionPointsData(ConnectionPointDocumentData pointData, Dictionary<int, DrawingDocumentItem> itemsCache)
        {
            var point = ((ConnectionPointDocumentItem)itemsCache[pointData.Id]);
            // A null or non-positive id means there is no link, because a null nullable value
            // never compares greater than zero.
            if (pointData.PinId > 0)
            {
                point.PinItem = itemsCache[pointData.PinId.Value];
            }
        }

        private void BindConnectionGroupObjectData(ConnectionGroupObjectData groupData, Dictionary<int, DrawingDocumentItem> itemsCache)
        {
            var group = ((ConnectionGroupDrawingDocumentItem)itemsCache[groupData.Id]);

            if (groupData.ModuleEntryIds?.Length > 0)
            {
                foreach (var e in groupData.ModuleEntryIds)
                {
                    // Module entries come from the logical document reached through the group's
                    // drawing document, not from itemsCache. They are plugged in the order they
                    // are listed.
                    group.PlugModuleEntry((ModuleEntry)((ConnectionGroupDrawingDocumentItem)itemsCache[groupData.Id]).Document.LogicalDocument.GetItemById(e));
                }
            }


            if (groupData.DesignatorPointId > 0)
                group.DesignatorPoint = (ConnectionPointDocumentItem)itemsCache[groupData.DesignatorPointId];
        }

        private void BindConnectionData(ConnectionDocumentItemData connectionData, Dictionary<int, DrawingDocumentItem> itemsCache)
        {
            var connection = ((ConnectionDocumentItem)itemsCache[connectionData.Id]);
            if (connectionData.EndItemId1 > 0)
            {
                connection.FirstPoint = (ConnectionPointDocumentItem) itemsCache[connectionData.EndItemId1.Value];
            }
            if (connectionData.EndItemId2 > 0)
            {
                connection.SecondPoint = (ConnectionPointDocumentItem)itemsCache[connectionData.EndItemId2.Value];
            }
        }
    }
}
