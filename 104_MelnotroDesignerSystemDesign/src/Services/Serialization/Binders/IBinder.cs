/*
 * Binder contract for loaded item data. CanBind screens a data object, and Bind receives it along
 * with a cache of items keyed by int.
 */
using System.Collections.Generic;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Serialization.V1;
using Melnotro.Designer.SystemDesign.Services.Serialization.Binders;

namespace Melnotro.Designer.SystemDesign.Services.Serialization.Binders
{
    public interface IBinder
    {
        bool CanBind(DrawingDocumentItemData dataObject);
        void Bind(DrawingDocumentItemData dataObject, Dictionary<int, DrawingDocumentItem> itemsCache);
    }
}
