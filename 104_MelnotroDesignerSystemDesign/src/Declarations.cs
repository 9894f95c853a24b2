// Declarations the System Design editor uses, in the namespaces the callers import.
using Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation;

namespace Melnotro.Designer.SdDrawing.Implementation.Editing
{
    public enum LineOrientation
    {
        Horizontal,
        Vertical
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation.Graphics.Wrappers.Text
{
    public enum XHatchMode
    {
        DarkCross,
        DarkDownwardDiagonal
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items
{
    public enum FillPattern
    {
        Ansi31,
        Ansi37,
        Solid
    }
}

namespace Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.Board
{
    public enum OrthogonalRotation
    {
        Ccw0,
        Ccw180,
        Ccw270,
        Ccw90
    }
}

namespace Melnotro.Designer.SystemDesign.ExternalData
{
    /// <summary>An object whose content comes from an external project (its Source).</summary>
    public interface IExternalDataConsumer
    {
        Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.ExternalDataSource Source { get; }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public enum Placement
    {
        AutoPosition,
        Default
    }

}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Document
{
    public enum DocumentPrecisionType
    {
        DualNominal,
        DualTolerance,
        PrimaryNominal,
        PrimaryTolerance
    }

}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page
{
    /// <summary>A control point of an item found under a point: the item, its renderer and the point's index.</summary>
    public class ControlPointHitTestResult
    {
        public DrawingDocumentItem Item { get; set; }
        public Melnotro.Designer.SystemDesign.Interfaces.Rendering.IDrawingItemRenderer Renderer { get; set; }
        public int ControlPointIndex { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Styles
{
    /// <summary>The ids given to the document's distinct styles when it is saved.</summary>
    public class StyleNormalizationResult
    {
        public System.Collections.Generic.Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle, int> LineStylesIds { get; set; } = new System.Collections.Generic.Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle, int>();
        public System.Collections.Generic.Dictionary<Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle, int> FillStylesIds { get; set; } = new System.Collections.Generic.Dictionary<Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle, int>();
        public System.Collections.Generic.Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle, int> FontStylesIds { get; set; } = new System.Collections.Generic.Dictionary<Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle, int>();
        public System.Collections.Generic.Dictionary<Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.ArrowStyle, int> ArrowStylesIds { get; set; } = new System.Collections.Generic.Dictionary<Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.ArrowStyle, int>();
    }
}

namespace Melnotro.Designer.SystemDesign.Infrastructure.Mapping
{
    public interface IMapperFactory
    {
        AutoMapper.IMapper GetMapper(MapperDestination type);
    }

}

namespace Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation
{
    public enum InvalidateType
    {
        Children,
        Target,
        TargetPage,
        TargetPageCollision
    }

}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    /// <summary>A snap found for an anchor: the snap and the renderer of the item it belongs to.</summary>
    public class DrawingSnapBindingResult
    {
        public Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps.DrawingSnapPrimitive Snap { get; set; }
        public Melnotro.Designer.SystemDesign.Interfaces.Rendering.IDrawingItemRenderer TargetRenderer { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Dimensions
{
    /// <summary>Where a dimension is anchored: a page point, or a snap (SnapId) of another item, and the direction.</summary>
    public class DimensionAnchor
    {
        public Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Dimensions.DimensionAnchorType AnchorType { get; set; }
        public System.Windows.Point PointOnPage { get; set; }
        public int SnapTargetItemId { get; set; }
        public string SnapId { get; set; }
        public System.Windows.Vector Direction { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Parameters
{
    /// <summary>The styles of a loaded document by their saved ids.</summary>
    public class StyleDenormalizationResult
    {
        public System.Collections.Generic.Dictionary<int, Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle> LineStyleIdToLineStyle { get; set; } = new System.Collections.Generic.Dictionary<int, Melnotro.Designer.SystemDesign.UI.Graphics.LineStyles.LineStyle>();
        public System.Collections.Generic.Dictionary<int, Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle> FillStyleIdToFillStyle { get; set; } = new System.Collections.Generic.Dictionary<int, Melnotro.Designer.SdDrawing.Interfaces.Data.Document.Page.Items.FillStyle>();
        public System.Collections.Generic.Dictionary<int, Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle> FontStyleIdToFontStyle { get; set; } = new System.Collections.Generic.Dictionary<int, Melnotro.Designer.SystemDesign.UI.Graphics.Font.FontStyle>();
        public System.Collections.Generic.Dictionary<int, Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.ArrowStyle> ArrowStyleIdToArrowStyle { get; set; } = new System.Collections.Generic.Dictionary<int, Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.ArrowStyle>();
    }

    public interface IPreferencesService
    {
        /// <summary>The folder the sheet templates (*.SchDot) are offered from.</summary>
        string DocumentTemplatesLocation { get; set; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Editing
{
    public class DrawingItemEditingEndedEventArgs : System.EventArgs
    {
        public DrawingItemEditingEndedEventArgs(bool cancel)
        {
            Cancel = cancel;
        }

        public bool Cancel { get; }
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Math
{
    /// <summary>A half line from Origin in Direction.</summary>
    public class Ray
    {
        public Ray(System.Windows.Point origin, System.Windows.Vector direction)
        {
            Origin = origin;
            Direction = direction;
        }

        public System.Windows.Point Origin { get; }

        public System.Windows.Vector Direction { get; }
    }
}

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Connections
{
    public enum ConflictDirection
    {
        FromPin,
        ToPin
    }
}

namespace Melnotro.Designer.SystemDesign.LogicalObjects.Implementation.Masters
{
    public interface IConflictContainer
    {
    }
}

namespace Melnotro.Designer.Templates
{
    public enum TemplateMeasurementSystem
    {
        Imperial,
        Metric
    }
}

namespace Melnotro.Designer.Templates.Primitives
{
    public interface ITemplateLoaderService
    {
        Melnotro.Designer.Templates.SheetTemplate Load(string templateFileName);
    }





}


namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering
{
    /// <summary>Tags a hit-test area as the line from control point Point1Index to the next one.</summary>
    public class ControlLineSegmentData
    {
        public int Point1Index { get; set; }
    }
}

namespace Melnotro.Designer.SdDrawing.Implementation
{
    /// <summary>Windows calls of the editor (window redraw switch, GDI object release).</summary>
    internal static class NativeMethods
    {
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        public static extern System.IntPtr SendMessage(System.IntPtr hWnd, int msg, System.IntPtr wParam, System.IntPtr lParam);

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Bool)]
        public static extern bool DeleteObject(System.IntPtr hObject);
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Data.Document.Page.Items.Callout
{
    /// <summary>The arrow head styles under the name the callout renderer uses.</summary>
    public static class CalloutArrowHeadStyle
    {
        public const ArrowHeadStyle None = ArrowHeadStyle.None;
    }
}

namespace Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps
{
    public static class SnapHighlightingServiceExtensions
    {
        /// <summary>Highlights one snap.</summary>
        public static void HighlightSnaps(this Melnotro.Designer.SystemDesign.Interfaces.Editing.ISnapHighlightingService service, Melnotro.Designer.SystemDesign.Interfaces.UI.IDrawingDocumentEditing editing,
            Melnotro.Designer.SystemDesign.GraphicalObjects.Implementation.Page.DrawingDocumentPage page,
            Melnotro.Designer.SystemDesign.Interfaces.Rendering.Snaps.DrawingSnapPrimitive snap)
            => service.HighlightSnaps(editing, page, new[] { snap });
    }
}
