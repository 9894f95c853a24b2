// Interface of ClipboardService.
using Melnotro.Designer.SystemDesign.Commands.GraphicalCommands;
using Melnotro.Designer.SystemDesign.Commands.LogicalCommands;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Connection;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Module.Entry;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Module;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.Note;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation.PowerPort;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Items.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Interfaces;
using Melnotro.Designer.SystemDesign.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Commands.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Calculated;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters;
using Melnotro.Designer.SystemDesign.Interfaces.Data;
using Melnotro.Designer.SystemDesign.Interfaces.DesignChecker.Errors;
using Melnotro.Designer.SystemDesign.Interfaces.UI;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Calculated;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Items.Connection;
using Melnotro.Designer.SystemDesign.LogicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Commands.Implementation;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Runtime.Versioning;
using System;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    public interface IClipboardService
    {
        bool CanPasteFromClipboard(DrawingDocumentPage drawingDocumentPage);
        void CopyToClipboard(IEnumerable<DrawingDocumentItem> itemsToClone);
        void CutToClipboard(IDrawingDocumentUI ui, IEnumerable<DrawingDocumentItem> drawingDocumentItems);
        IEnumerable<DrawingDocumentItem> PasteFromClipboard(IDrawingDocumentUI ui, DrawingDocumentPage targetPage);
    }
}
