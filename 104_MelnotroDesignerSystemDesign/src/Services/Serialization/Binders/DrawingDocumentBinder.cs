/*
 * Attaches each deserialized drawing item to its parent, which is looked up by id in itemsCache.
 * CanBind accepts every data object.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;

namespace Melnotro.Designer.SystemDesign.Services.Serialization.Binders
{
    public class DrawingDocumentBinder : IBinder
    {
        public bool CanBind(DrawingDocumentItemData dataObject)
        {
            return true;
        }

        public void Bind(DrawingDocumentItemData dataObject, Dictionary<int, DrawingDocumentItem> itemsCache)
        {
            if (dataObject.ParentId > 0)
            {
                var item = itemsCache[dataObject.Id];
                var ownerItem = itemsCache[dataObject.ParentId.Value] as ItemsHostDrawingDocumentItem;
                if (ownerItem != null)
                {
                    // Child invalidation is frozen around AddChild. Parent is still assigned, as
                    // null, when the owner is not an ItemsHostDrawingDocumentItem.
                    ownerItem.FreezeInvalidateChildren = true;
                    ownerItem.AddChild(item);
                    ownerItem.FreezeInvalidateChildren = false;
                }

                item.Parent = ownerItem;
            }          
        }
    }
}
