// Interface of BorderDrawingService.
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Note;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using Point = System.Windows.Point;
using System.ComponentModel.Composition;
using System;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    public interface IBorderDrawingService
    {
        void DrawBorder(DrawingContextWrapper context, ReferenceBorderStyle borderStyle, Point startPoint, double regionSize, LineStyle lineStyle, FillStyle fillStyle);
    }
}
