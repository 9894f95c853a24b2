// Interface of CalloutSnappingService.
using Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Callouts;
using Melnotro.Designer.SdDrawing.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;
using Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout;
using Melnotro.Designer.SystemDesign.Interfaces.Math;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps;
using Melnotro.Designer.SystemDesign.Interfaces.Rendering;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System;

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    public interface ICalloutSnappingService
    {
        Vector[] GetAnchorLocationOnPage(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor);
        DrawingSnapBindingResult TryBindAnchorToSnap(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor);
        Vector[] GetAnchorLocationOnPage(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor, out DrawingSnapPrimitive snap);
        IDrawingItemRenderer GetSnapTargetRenderer(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor);
        string GetSnapTargetComponentDesigator(IDrawingPageRenderer pageRenderer, CalloutAnchor anchor);
    }
}
