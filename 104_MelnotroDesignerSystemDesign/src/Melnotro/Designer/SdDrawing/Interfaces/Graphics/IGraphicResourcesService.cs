// Interface of GraphicResourcesService.
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text;
using Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers;
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Graphics;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Rendering;
using Melnotro.Designer.SystemDesign.Interfaces.Units;
using Melnotro.Designer.SystemDesign.UI.Graphics.Font;
using Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System;

namespace Melnotro.Designer.SdDrawing.Interfaces.Graphics
{
    public interface IGraphicResourcesService
    {
        Brush GetBrush(Color color);
        Brush GetBrush(Color color, Color hatchBackColor, FillPattern pattern = FillPattern.Solid, double hatchSpacing = 5.0, double hatchLineThickness = 0.3779527559055118, double rotation = 0.0);
        Pen GetPen(Color color, double thickness, double[] dashPattern = null, PenLineCap startLineCap = PenLineCap.Round, PenLineCap endLineCap = PenLineCap.Round);
        XPen GetPdfPen(Color color, double thickness, double[] dashPattern = null, PenLineCap lineCap = PenLineCap.Round);
        XBrush GetPdfBrush(Color color);
        XBrush GetPdfBrush(Color color, Color hatchBackColor, FillPattern pattern = FillPattern.Solid, double hatchSpacing = 5.0, double hatchLineThickness = 0.3779527559055118, double rotation = 0.0);
        Pen GetPen(LineStyle lineStyle);
        XPen GetPdfPen(LineStyle lineStyle);
        Brush GetBrush(FillStyle fillStyle);
        XBrush GetPdfBrush(FillStyle fillStyle);
        Typeface GetTypeface(Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle fontStyle);
        XFont GetPdfFont(Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle fontStyle);
    }
}
