// Interface of ArrowDrawingService.
using FillStyle = Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.StreamGeometry;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using System.ComponentModel.Composition;
using System;

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext
{
    public interface IArrowDrawingService
    {
        double GetStickingOutArrowLineTipCorrection(ArrowStyle arrowStyle, double lineThickness);
        void DrawArrowHead(DrawingContextWrapper context, ArrowStyle arrowStyle, System.Windows.Point fromPoint, System.Windows.Point toPoint, LineStyle lineStyle);
        void DrawArrowLine(DrawingContextWrapper context, ArrowStyle arrowStyle, System.Windows.Point fromPoint, System.Windows.Point toPoint, LineStyle lineStyle);
    }
}
