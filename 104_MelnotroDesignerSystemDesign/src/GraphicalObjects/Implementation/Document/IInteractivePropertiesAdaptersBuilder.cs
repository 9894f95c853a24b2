// Interface of InteractivePropertiesAdaptersBuilder.
using Melnotro.Designer.SystemDesign.GraphicalObjects.Helpers;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Geometry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Entries;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Modules;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Connection;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ConnectionEntries;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Entries.ModuleEntry;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Geometry;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters.Module;
using Melnotro.Designer.SystemDesign.UI.InteractiveProperties.Adapters;
using Melnotro.Infrastructure.Composition;
using Rt_SystemDesign;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading;
using System;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    public interface IInteractivePropertiesAdaptersBuilder
    {
        IList<IDrawingPrimitive> GetAdapters(IDrawingDocumentUI ui, DrawingDocumentItem[] selectedItems);
        IList<IDrawingPrimitive> GetAdapters(IDrawingDocumentUI ui, DrawingDocumentItem[] selectedItems, DrawingDocumentItem[] oldSelectedItems);
        IDrawingDocument GetDocumentAdapter(IDrawingDocumentUI ui);
    }
}
