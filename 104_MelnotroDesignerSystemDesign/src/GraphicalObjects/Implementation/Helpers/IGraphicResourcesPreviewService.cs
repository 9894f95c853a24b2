// Interface of GraphicResourcesPreviewService.
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.DrawingContext;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.Common.Common;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Alignment;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Helpers;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using Melnotro.Infrastructure.Composition;
using Point = System.Windows.Point;
using Rect = System.Windows.Rect;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System;

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Helpers
{
    public interface IGraphicResourcesPreviewService : System.IDisposable
    {
        void DrawFillStylePreview(FillStyle style, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds);
        void DrawLineThicknessPreview(double lineThickness, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds);
        void DrawArrowStylePreview(ArrowStyle style, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds);
        void DrawLineDashPatternPreview(double[] dashPattern, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds);
        void DrawLineStylePreview(LineStyle lineStyle, LineStyleSettings lineStyleSettings, System.Drawing.Graphics graphics, System.Drawing.Rectangle bounds);
    }
}
