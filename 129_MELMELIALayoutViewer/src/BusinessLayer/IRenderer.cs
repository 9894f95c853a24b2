using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Autofac;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using SharpDX.Windows;
using SharpDX.WIC;
using MELMELIA.Common;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb;
using MELMELIA.WinForms;
using Color = SharpDX.Color;
using Component = MELMELIA.LayoutViewer.Shapes.Component;
using PixelFormat = SharpDX.WIC.PixelFormat;
using Point = System.Drawing.Point;
using RectangleF = SharpDX.RectangleF;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by Renderer.</summary>
    internal interface IRenderer
    {
        RectangleF HomeBounds { get; set; }
        Shapes.Shape Profile { get; set; }
        Vector2 Offset { get; }
        bool IsBottomView { get; set; }
        Rotation Rotation { get; }
        float Zoom { get; }
        Transients Transients { get; }
        float ComponentOpacity { get; set; }
        float NetOpacity { get; set; }
        RenderTarget RenderTarget { get; }
        event EventHandler CentreBufferDrawn;
        void Initialise(RenderControl renderControl);
        void RotateComponentText();
        Task ReinitialiseBuffersAsync();
        Vector2 GetMousePosition(Point p);
        Point GetInversePosition(RawVector2 point);
        RenderView GetPositionFromMouseZoom(MouseEventArgs e);
        RenderView GetPositionFromRectangle(Point startPoint, Point endPoint);
        Task PaintWindowAsync();
        void ResizeStart();
        Task ResizeEndAsync();
        Task ResizeAsync();
        void ZoomToHomeBounds();
        void FindRectangleF(RectangleF rectf);
        Task PauseAsync();
        void Continue();
        void UpdateView(RenderView view);
        Task CancelAllAsync();
        Task CancelPaintAsync();
        Task RePaintAsync();
        Task PanMouseMoveAsync(Point lastPos, Point endPos);
        Vector2 GetOffsetOnPanMouseUp();
        Geometry GetComponentGeometry(Component component);
        Geometry GetPinGeometry(Component component, Pin pin);
        Task ExportImageAsync(Stream stream, bool formatForPrint = false, string path = ".png");
        Task ExportImageAsync(string path);
        void Dispose();
    }
}
