/*
 * Draws a board layout with Direct2D into a window by way of five off-screen bitmap buffers: a
 * centre buffer and four neighbours placed one screen away. Each buffer is filled from the enabled
 * image and geometry layers, and the buffers are then composited onto the window render target
 * using the pan offset, zoom, rotation and bottom-view flip. RePaintAsync clears the buffers,
 * draws the centre buffer, paints the window, raises CentreBufferDrawn and then draws the
 * neighbours. Panning only recomposites the existing bitmaps, shifted by the gap between Offset
 * and m_bitmapOffset. A draw semaphore serialises drawing, a resize semaphore serialises resizes,
 * and cancellation sources stop paints; Initialise must run before painting, and the same drawing
 * path also exports WIC images.
 */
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
using Layer = SharpDX.Direct2D1.Layer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.PerResolve, LifetimeScope.Engine)]
    internal class Renderer : IRenderer
    {
        /// <summary>
        /// Default view is a 200 by 200 square centred on the layout origin; ZoomToHomeBounds fits
        /// the view to it.
        /// </summary>
        public RectangleF HomeBounds { get; set; } = new RectangleF(-100, -100, 200, 200);

        public Shapes.Shape Profile { get; set; }
        
        /// <summary>
        /// Current pan offset. While a pan is in progress it moves ahead of m_bitmapOffset, and the
        /// difference (MouseDelta) shifts the existing bitmaps on screen.
        /// </summary>
        public Vector2 Offset { get; private set; } = Vector2.Zero;
        public bool IsBottomView { get; set; }
        public Rotation Rotation { get; } = new Rotation();
        /// <summary>
        /// Writes the internal pixel scale directly, skipping the DPI conversion that Zoom applies.
        /// </summary>
        public float RawZoom { set { m_zoom = value;} }
        /// <summary>
        /// Converts between the internal scale and a per-millimetre scale. At 96 DPI,
        /// DotsPerMillimetre is about 3.78, so the default m_zoom of 10 reads back as about 2.65.
        /// </summary>
        public float Zoom
        {
            get => m_zoom / DotsPerMillimetre;
            set => m_zoom = value * DotsPerMillimetre;
        }

        /// <summary>
        /// Setting both offsets makes MouseDelta zero, so the buffers count as drawn at this offset
        /// and RePaintAsync no longer skips.
        /// </summary>
        public void SetOffset(Vector2 newOffset)
        {
            Offset = newOffset;
            m_bitmapOffset = newOffset;
        }

        public Transients Transients { get; set; }
        public float ComponentOpacity { get; set; }
        public float NetOpacity { get; set; }
        /// <summary>
        /// This source is created only in the constructor, so once CancelAllAsync cancels it, every
        /// later paint and resize returns early.
        /// </summary>
        public bool IsCanceled => m_rendererCancellationTokenSource.IsCancellationRequested;

        /// <summary>
        /// Busy while either semaphore is held, or between ResizeStart and ResizeEndAsync.
        /// </summary>
        public bool Busy => m_resizeSemaphore.CurrentCount == 0 || m_resizing || m_drawSemaphore.CurrentCount == 0;

        /// <summary>
        /// SharpDX matrices apply the left factor first: the result translates by Offset, then
        /// scales by m_zoom about m_centre.
        /// </summary>
        public Matrix3x2 GetZoomScrollMatrix()
        {
            return Matrix3x2.Translation(Offset) * ZoomMatrix;
        }

        /// <summary>
        /// Stays null until Initialise is given a control.
        /// </summary>
        public RenderTarget RenderTarget => m_windowRenderTarget;

        public event EventHandler CentreBufferStarted;
        public event EventHandler CentreBufferDrawn;

        /// <summary>
        /// Index 0 is the centre buffer and the others are neighbours. SaveBuffers and
        /// RestoreBuffers match buffers to m_bitmaps by index.
        /// </summary>
        private readonly List<BitmapBuffer> m_buffers = new List<BitmapBuffer>();

        private readonly SemaphoreSlim m_resizeSemaphore = new SemaphoreSlim(1, 1);
        private readonly SemaphoreSlim m_drawSemaphore = new SemaphoreSlim(1, 1);
        private readonly Factory m_factory2D;
        private readonly ILayerCollection m_layerCollection;
        private readonly CancellationTokenSource m_rendererCancellationTokenSource;

        private Vector2 m_bitmapOffset = Vector2.Zero;
        /// <summary>
        /// Five slots, one for each buffer InitialiseBuffers creates. They hold the bitmaps saved
        /// across a resize.
        /// </summary>
        private readonly SharpDX.Direct2D1.Bitmap[] m_bitmaps = new SharpDX.Direct2D1.Bitmap[5];

        private readonly Color m_backgroundColor = SharpDX.Color.Black;
        private readonly Color m_textColor = Color.White;
        private readonly Color m_profileColor = Color.White;
        private readonly Matrix3x2 m_flipY = Matrix3x2.Scaling(1, -1);
        private readonly Matrix3x2 m_flipX = Matrix3x2.Scaling(-1, 1);
        /// <summary>
        /// Premultiplied BGRA is used for both the window target and the WIC export target.
        /// </summary>
        private readonly SharpDX.Direct2D1.PixelFormat m_pixelFormat = new SharpDX.Direct2D1.PixelFormat(SharpDX.DXGI.Format.B8G8R8A8_UNorm, AlphaMode.Premultiplied);

        private bool m_disposed;
        private RenderControl m_renderControl;
        private WindowRenderTarget m_windowRenderTarget;

        /// <summary>
        /// Internal zoom in device pixels per layout unit.
        /// </summary>
        private float m_zoom = 10;

        /// <summary>
        /// Half the render size. Zoom and rotation pivot about this point.
        /// </summary>
        private Vector2 m_centre;

        /// <summary>
        /// Replaced by InitPaintCancelationSource once it has been cancelled. It is cancelled on
        /// every pan, resize and reinitialise.
        /// </summary>
        private CancellationTokenSource m_paintCancellationTokenSource;

        /// <summary>
        /// The last started paint tasks. CancelPaintAsync awaits these after cancelling.
        /// </summary>
        private Task m_drawCentreBitmapTask;
        private Task m_paintWindowTask;
        private Task m_drawBuffersTask;
        private Task m_resizeTask;
        /// <summary>
        /// True from ResizeStart until ResizeEndAsync. While it is set, ResizeTaskAsync keeps the
        /// stretched old content instead of repainting.
        /// </summary>
        private bool m_resizing;

        /// <summary>
        /// Lazy LINQ query refreshed by GetEnabledLayers before each repaint or export. It is
        /// enumerated when drawn, so it reflects the layer collection at that moment.
        /// </summary>
        private IEnumerable<IGeometryLayer> m_enabledLayers;
        private Size m_renderSize;

        /// <summary>
        /// Layout Y grows upward and screen Y grows downward, so the top view flips Y; the bottom
        /// view also mirrors X.
        /// </summary>
        private Matrix3x2 FlipTransform => IsBottomView ? m_flipX * m_flipY : m_flipY;

        /// <summary>
        /// Combined with the Y flip, this puts the layout origin at the bottom-left of the control.
        /// </summary>
        private Matrix3x2 ShiftOrigin => Matrix3x2.Translation(0, -m_renderSize.Height);
        private Matrix3x2 InverseShiftOrigin => Matrix3x2.Translation(0, m_renderSize.Height);

        private Matrix3x2 ZoomMatrix => Matrix3x2.Scaling(m_zoom, m_zoom, m_centre);

        private Matrix3x2 Rotate => Matrix3x2.Rotation(Rotation.Angle);
        private Matrix3x2 InverseRotate => Matrix3x2.Rotation(-Rotation.Angle);
        private Matrix3x2 RotateAboutCentre => Matrix3x2.Rotation(Rotation.Angle, m_centre);
        private Matrix3x2 InverseRotateAboutCentre => Matrix3x2.Rotation(-Rotation.Angle, m_centre);
        /// <summary>
        /// Pixels panned since the buffers were last drawn.
        /// </summary>
        private Vector2 MouseDelta => Offset - m_bitmapOffset;

        /// <summary>
        /// Desktop DPI divided by 25.4 millimetres per inch.
        /// </summary>
        private float DotsPerMillimetre => m_factory2D.DesktopDpi.Width / 25.4f;

        /// <summary>
        /// Smallest stroke width, 1.1 device pixels in layout units. At m_zoom 10 it is 0.11.
        /// </summary>
        private float PixelSize => 1.1f / m_zoom;
        
        /// <summary>
        /// Creates the renderer-wide source and the first paint source. No render target or buffers
        /// exist until Initialise runs.
        /// </summary>
        public Renderer(ILayerCollection layerCollection, Factory d2DFactory)
        {
            m_layerCollection = layerCollection;
            m_factory2D = d2DFactory;
            m_rendererCancellationTokenSource = new CancellationTokenSource();
            InitPaintCancelationSource();
        }

        protected virtual void OnCentreBufferStarted(EventArgs e)
        {
            CentreBufferStarted?.Invoke(this, e);
        }

        protected virtual void OnCentreBufferDrawn(EventArgs e)
        {
            CentreBufferDrawn?.Invoke(this, e);
        }

        /// <summary>
        /// Called when a Direct2D draw fails. It logs the message and rebuilds the target and
        /// buffers from the stored control; with a null control, only Transients and the centre are
        /// reset.
        /// </summary>
        private void ReInitialise(Exception e)
        {
            OutputSource.Print.Write(e.Message);
            Initialise(m_renderControl);
        }

        /// <summary>
        /// Sets the size for windowless use, such as exports, then passes a null control so that
        /// only Transients and the centre are set.
        /// </summary>
        public void Initialise(Size renderSize)
        {
            m_renderSize = renderSize;
            Initialise((RenderControl)null);
        }

        public void Initialise(RenderControl renderControl)
        {
            // Lets SharpDX release COM objects from finalizers. Each call also replaces Transients
            // with an empty set.
            Configuration.EnableReleaseOnFinalizer = true;
            Transients = new Transients();

            m_renderControl = renderControl;

            if(renderControl != null)
            {
                m_renderSize = renderControl.Size;
                // The old buffers were created on the previous window target, so they are disposed
                // before a new target is made.
                DisposeBuffers();
                InitRenderTarget();
            }

            m_centre = new Vector2(m_renderSize.Width, m_renderSize.Height) / 2;
        }

        private void InitRenderTarget()
        {
            // The handle is read through the parent's Invoke rather than directly from the calling
            // thread.
            var props = new HwndRenderTargetProperties
            {
                Hwnd = m_renderControl.Parent.Invoke<IntPtr>(() => m_renderControl.Handle),
                PixelSize = new Size2(m_renderSize.Width, m_renderSize.Height),
                PresentOptions = PresentOptions.None,
            };

            var renderTargetProperties = new RenderTargetProperties(
                RenderTargetType.Default,
                m_pixelFormat,
                0,
                0,
                RenderTargetUsage.GdiCompatible,
                FeatureLevel.Level_DEFAULT
                );

            // The window target uses GDI-compatible usage, per-primitive antialiasing and
            // ClearType text.
            m_windowRenderTarget = new WindowRenderTarget(m_factory2D, renderTargetProperties, props) { AntialiasMode = AntialiasMode.PerPrimitive, TextAntialiasMode = TextAntialiasMode.Cleartype };
            
            InitialiseBuffers();
        }

        /// <summary>
        /// Pushes the shared Rotation into every component so its text can follow it. Call it after
        /// changing Rotation.
        /// </summary>
        public void RotateComponentText()
        {
            foreach (var compLayer in m_layerCollection.ComponentLayerDictionary.Values)
            {
                foreach (var component in compLayer.Components)
                {
                    component.RotateText(Rotation);
                }
            }
        }

        /// <summary>
        /// Waits for in-flight paint tasks to finish after cancelling them, so none of them draws
        /// into a buffer being disposed.
        /// </summary>
        public async Task ReinitialiseBuffersAsync()
        {           
            await CancelPaintAsync();

            DisposeBuffers();
            InitialiseBuffers();
        }

        /// <summary>
        /// Builds the centre buffer and four neighbours. Their offset vectors are rotated by the
        /// current Rotation, so they reflect the rotation at build time. Indices 3 and 4 are three
        /// screens long: three widths when the rotation is vertical, three heights otherwise.
        /// </summary>
        private void InitialiseBuffers()
        {
            m_buffers.Add(new BitmapBuffer(m_windowRenderTarget, m_renderSize, Vector2.Zero, Vector2.Zero, Rotation));
            m_buffers.Add(new BitmapBuffer(m_windowRenderTarget, m_renderSize, new Vector2(-1, 0), Matrix3x2.TransformPoint(Rotate, new Vector2(1, 0)), Rotation));
            m_buffers.Add(new BitmapBuffer(m_windowRenderTarget, m_renderSize, new Vector2(1, 0), Matrix3x2.TransformPoint(Rotate, new Vector2(-1, 0)), Rotation));
            m_buffers.Add(new BitmapBuffer(m_windowRenderTarget, m_renderSize, Rotation.IsVertical ? new SharpDX.Size2F(m_renderSize.Width * 3, m_renderSize.Height) : new SharpDX.Size2F(m_renderSize.Width, m_renderSize.Height * 3),  Matrix3x2.TransformPoint(Rotate, new Vector2(1, -1)), Matrix3x2.TransformPoint(Matrix3x2.Rotation(Rotation.Angle * 2), new Vector2(-1, 1)), Rotation));
            m_buffers.Add(new BitmapBuffer(m_windowRenderTarget, m_renderSize, Rotation.IsVertical ? new SharpDX.Size2F(m_renderSize.Width * 3, m_renderSize.Height) : new SharpDX.Size2F(m_renderSize.Width, m_renderSize.Height * 3), Matrix3x2.TransformPoint(InverseRotate, new Vector2(1, 1)), new Vector2(-1, -1), Rotation));
        }
        
        /// <summary>
        /// Maps a control pixel to layout coordinates: mirror X for the bottom view, rotate about
        /// the centre, undo the zoom, remove the offset, shift the origin and flip Y. For a 200x100
        /// control at angle 0, m_zoom 10 and Offset zero, pixel (110,50) becomes (101,50) and then
        /// layout (101,50).
        /// </summary>
        public Vector2 GetMousePosition(Point p)
        {
            var pos = new Vector2(IsBottomView ? m_renderSize.Width - p.X : p.X, p.Y);
            
            var mouseOffsetMatrix = Matrix3x2.Translation(-Offset.X, Offset.Y);
            var inverseZoomMatrix = Matrix3x2.Scaling(1 / m_zoom, 1 / m_zoom, m_centre);

            var inverseMatrix = RotateAboutCentre * inverseZoomMatrix * mouseOffsetMatrix * ShiftOrigin * m_flipY;

            return Matrix3x2.TransformPoint(inverseMatrix, pos);
        }

        /// <summary>
        /// Builds the layout-to-screen transform for the current bitmaps plus the pan delta. The
        /// delta is in pixels, so it is divided by m_zoom to give layout units. Transients and
        /// GetInversePosition use this transform.
        /// </summary>
        private Matrix3x2 GetInverseTransform()
        {
            var translateVector = m_bitmapOffset + MouseDelta / m_zoom;

            // For the bottom view with a horizontal rotation, the final FlipTransform is skipped,
            // so the Y sign is handled here instead.
            float CalculateY(Vector2 offset)
            {
                if(IsBottomView && Rotation.IsHorizontal)
                {
                    return offset.Y - m_renderSize.Height;
                }

                return -offset.Y;
            }

            // For the bottom view with a vertical rotation, X is mirrored against the render
            // width.
            float CalculateX(Vector2 offset)
            {
                if (IsBottomView && Rotation.IsVertical)
                {
                    return m_renderSize.Width - offset.X;
                }

                return offset.X;
            }

            var flipTranslateMatrix = Matrix3x2.Translation(CalculateX(translateVector), CalculateY(translateVector));

            var matrix = InverseShiftOrigin * flipTranslateMatrix * ZoomMatrix * InverseRotateAboutCentre;

            return IsBottomView && Rotation.IsHorizontal ? matrix : FlipTransform * matrix;
        }

        /// <summary>
        /// Adds 0.5 and truncates. This rounds non-negative values to the nearest pixel (3.6 gives
        /// 4); negatives move toward zero (-0.7 gives 0).
        /// </summary>
        public Point GetInversePosition(RawVector2 point)
        {
            var matrix = GetInverseTransform();
            Vector2 value = Matrix3x2.TransformPoint(matrix, point);
            
            int x = (int)(value.X + 0.5);
            int y = (int)(value.Y + 0.5);
            return new Point(x, y);
        }

        /// <summary>
        /// A wheel-up multiplies the zoom by 1.2 and a wheel-down divides by it, so 10 becomes 12
        /// or about 8.33. Nothing is applied here; the caller passes the RenderView to UpdateView.
        /// Mouse X is mirrored when exactly one of bottom view and horizontal rotation is true.
        /// </summary>
        public RenderView GetPositionFromMouseZoom(MouseEventArgs e)
        {
            var newZoom = m_zoom;

            newZoom *= e.Delta > 0 ? 1.2f : 1f / 1.2f;

            var mousePos = new Vector2((IsBottomView ^ Rotation.IsHorizontal) ? m_renderSize.Width - e.X : e.X, -e.Y);
            var newOffset = GetMouseOffset(newZoom, mousePos);

            return new RenderView(newZoom / DotsPerMillimetre, newOffset);
        }

        /// <summary>
        /// Keeps the layout point under the mouse still while zooming. It removes the centre's
        /// term, because zoom pivots on the centre, and adds the mouse's term. For North with
        /// centre (100,50), mouse X 150, zoom 10 to 12: X changes by 1.667 - 2.5 = -0.833. Each
        /// direction swaps or negates axes; any other Direction value leaves Offset unchanged.
        /// </summary>
        private Vector2 GetMouseOffset(float zoom, Vector2 mousePos)
        {
            var offset = Offset;

            switch (Rotation.Direction)
            {
                case Direction.North:
                    offset -= new Vector2(m_centre.X / zoom - m_centre.X / m_zoom, -m_centre.Y / zoom + m_centre.Y / m_zoom);
                    offset += new Vector2(mousePos.X / zoom - mousePos.X / m_zoom, mousePos.Y / zoom - mousePos.Y / m_zoom);
                    break;

                case Direction.East:
                    offset -= new Vector2(m_centre.Y / zoom - m_centre.Y / m_zoom, -m_centre.X / zoom + m_centre.X / m_zoom);
                    offset += new Vector2(-mousePos.Y / zoom + mousePos.Y / m_zoom, -mousePos.X / zoom + mousePos.X / m_zoom);
                    break;

                case Direction.South:
                    offset -= new Vector2(-m_centre.X / zoom + m_centre.X / m_zoom, m_centre.Y / zoom - m_centre.Y / m_zoom);
                    offset += new Vector2(-mousePos.X / zoom + mousePos.X / m_zoom, -mousePos.Y / zoom + mousePos.Y / m_zoom);
                    break;

                case Direction.West:
                    offset -= new Vector2(-m_centre.Y / zoom + m_centre.Y / m_zoom, m_centre.X / zoom - m_centre.X / m_zoom);
                    offset += new Vector2(mousePos.Y / zoom - mousePos.Y / m_zoom, mousePos.X / zoom - mousePos.X / m_zoom);
                    break;
            }
            return offset;
        }

        /// <summary>
        /// Fits the view to a dragged rectangle, which may be dragged in any direction. On a
        /// 200x100 control, dragging from (0,0) to (50,50) gives ratios 4 and 2, so Zoom doubles.
        /// The centre offset is (-75,25) pixels, divided by m_zoom before subtracting from Offset.
        /// </summary>
        public RenderView GetPositionFromRectangle(Point startPoint, Point endPoint)
        {
            var xMin = Math.Min(startPoint.X, endPoint.X);
            var xMax = Math.Max(startPoint.X, endPoint.X);
            var width = xMax - xMin;

            var yMin = Math.Min(startPoint.Y, endPoint.Y);
            var yMax = Math.Max(startPoint.Y, endPoint.Y);
            var height = yMax - yMin;

            var controlWidth = m_renderSize.Width;
            var controlHeight = m_renderSize.Height;

            Vector2 centreOffset;

            if (Rotation.IsVertical)
            {
                // Vertical rotations keep the axes and negate Y; horizontal rotations swap the
                // screen axes.
                centreOffset = new Vector2(0.5f * (xMax + xMin - controlWidth), -0.5f * (yMax + yMin - controlHeight));
            }
            else
            {
                centreOffset = new Vector2(0.5f * (yMax + yMin - controlHeight), 0.5f * (xMax + xMin - controlWidth));
            }

            // South and West point the opposite way to North and East, so the offset is reversed.
            if (Rotation.Direction == Direction.South || Rotation.Direction == Direction.West)
            {
                centreOffset = -centreOffset;
            }

            var newOffset = Offset - centreOffset / m_zoom;
            // A zero-width or zero-height rectangle keeps the zoom but still recentres.
            var newZoom = width > 0 && height > 0 ? Zoom * Math.Min(controlWidth / ((float)width), controlHeight / ((float)height)) : Zoom;

            return new RenderView(newZoom, newOffset);
        }
        
        public async Task PaintWindowAsync()
        {
           await PaintWindowAsync(m_paintCancellationTokenSource.Token, m_rendererCancellationTokenSource.Token, m_renderSize);
        }

        /// <summary>
        /// Swallows ObjectDisposedException, so releasing after Dispose does not throw.
        /// </summary>
        private void ReleaseDrawSemaphore()
        {
            try
            {
                m_drawSemaphore.Release();
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Composites the five buffers and the transients onto the window. Cancellation is checked
        /// only on entry; once drawing starts, the whole frame is finished.
        /// </summary>
        private async Task PaintWindowAsync(CancellationToken paintCancellationToken, CancellationToken rendererCancellationToken, Size controlSize)
        {
            if (paintCancellationToken.IsCancellationRequested || rendererCancellationToken.IsCancellationRequested)
            {
                return;
            }

            // Shifts every bitmap by the pixels panned since it was drawn.
            var iDelta = Matrix3x2.Translation(MouseDelta);
            // The bottom view mirrors X about the centre before the Y flip.
            var flipScrollTransform = IsBottomView ? Matrix3x2.Scaling(-1, 1, m_centre) * m_flipY : m_flipY;
            var scrollShiftFlip = iDelta * ShiftOrigin * flipScrollTransform;

            await m_drawSemaphore.WaitAsync();
            
            m_windowRenderTarget.BeginDraw();

            foreach (var buf in m_buffers)
            {
                // Converts the buffer's unit offset to pixels: (-1,0) on a 200-wide control
                // becomes (-200,0). The result is then passed through the flip so neighbours land
                // on the correct side.
                var offsetTranslate = new Vector2(buf.InverseTranslationVector.X * controlSize.Width,
                    buf.InverseTranslationVector.Y * controlSize.Height);

                var flipTranslateMatrix = Matrix3x2.Translation(Matrix3x2.TransformPoint(FlipTransform, offsetTranslate));

                m_windowRenderTarget.Transform = scrollShiftFlip * flipTranslateMatrix;
                m_windowRenderTarget.DrawBitmap(buf.Target.Bitmap, 1f, SharpDX.Direct2D1.BitmapInterpolationMode.Linear);
            }

            // Transients go on top of the bitmaps within the same BeginDraw/EndDraw pair.
            DrawTransients();

            try
            {
                // EndDraw is where Direct2D reports draw failures, which trigger ReInitialise. The
                // finally block releases the semaphore on both paths.
                m_windowRenderTarget.EndDraw();
            }
            catch (SharpDX.SharpDXException e)
            {
                ReInitialise(e);
            }
            finally
            {
                ReleaseDrawSemaphore();
            }
        }

        /// <summary>
        /// Dividing stroke widths by m_zoom keeps them constant on screen: 1 pixel for outlines and
        /// 3 pixels for the pink measure line. Transients must be non-null, which Initialise
        /// ensures.
        /// </summary>
        private void DrawTransients()
        {
            using (var measurementBrush = new SolidColorBrush(m_windowRenderTarget, Color.White))
            {
                using (var measureLineBrush = new SolidColorBrush(m_windowRenderTarget, Color.Pink))
                {
                    m_windowRenderTarget.Transform = GetInverseTransform();

                    foreach (var segment in Transients.LineSegments)
                    {
                        var start = segment.Item1;
                        var end = segment.Item2;
                        m_windowRenderTarget.DrawLine(start, end, measurementBrush, 1f / m_zoom);
                    }

                    foreach (var geom in Transients.Geometries)
                    {
                        m_windowRenderTarget.DrawGeometry(geom, measurementBrush, 1f / m_zoom);
                    }

                    foreach (var rect in Transients.Rectangles)
                    {
                        m_windowRenderTarget.DrawRectangle(rect, measurementBrush, 1f / m_zoom);
                    }

                    if (Transients.MeasureLine.HasValue)
                    {
                        var segment = Transients.MeasureLine.Value;
                        var start = segment.Item1;
                        var end = segment.Item2;
                        m_windowRenderTarget.DrawLine(start, end, measureLineBrush, 3f / m_zoom);
                    }
                }
            }
        }

        /// <summary>
        /// Saves the current buffer bitmaps so ResizeTaskAsync can redraw old content while the
        /// user drags the window edge.
        /// </summary>
        public void ResizeStart()
        {
            m_resizing = true;
            SaveBuffers();
        }

        /// <summary>
        /// Does nothing if nothing was saved. Otherwise it shifts Offset by half the size change.
        /// For example, growing the width from 200 to 300 at zoom 10 gives delta -100, so Offset.X
        /// drops by 5. It then frees the saved bitmaps and does a full repaint.
        /// </summary>
        public async Task ResizeEndAsync()
        {
            if (m_bitmaps[0] == null)
            {
                return;
            }

            var delta = new Vector2(
                m_bitmaps[0].Size.Width - m_buffers[0].Target.Size.Width,
                m_bitmaps[0].Size.Height - m_buffers[0].Target.Size.Height);

            Offset += delta / m_zoom / 2;
            m_bitmapOffset = Offset;
            m_resizing = false;

            for (var i = 0; i < m_bitmaps.Length; i++)
            {
                m_bitmaps[i]?.Dispose();
                m_bitmaps[i] = null;
            }

            await RePaintAsync();
        }

        /// <summary>
        /// Copies the Bitmap references by index. This assumes no more than five buffers.
        /// </summary>
        private void SaveBuffers()
        {
            for (var i = 0; i < m_buffers.Count; i++)
            {
                m_bitmaps[i] = m_buffers[i].Target.Bitmap;
            }
        }

        /// <summary>
        /// Draws each saved bitmap into the buffer at the same index in the newly built set. It is
        /// skipped when slot 0 is empty.
        /// </summary>
        private void RestoreBuffers(SharpDX.Direct2D1.Bitmap[] bitmaps)
        {
            if (m_bitmaps[0] == null)
            {
                return;
            }

            for (var i = 0; i < m_buffers.Count; i++)
            {
                m_buffers[i].Target.BeginDraw();
                m_buffers[i].Target.DrawBitmap(bitmaps[i], 1f, SharpDX.Direct2D1.BitmapInterpolationMode.Linear);
                try
                {
                    m_buffers[i].Target.EndDraw();
                }
                catch (SharpDX.SharpDXException e)
                {
                    ReInitialise(e);
                }
            }
        }

        /// <summary>
        /// The task is stored so CancelAllAsync can wait for a resize in progress.
        /// </summary>
        public async Task ResizeAsync()
        {
            m_resizeTask = ResizeTaskAsync();
            await m_resizeTask;
        }

        /// <summary>
        /// Does nothing once cancelled, or when no buffers exist yet (Initialise was not given a
        /// control).
        /// </summary>
        private async Task ResizeTaskAsync()
        {
            if (m_rendererCancellationTokenSource.IsCancellationRequested || m_buffers.Count == 0)
            {
                return;
            }

            // The resize semaphore keeps overlapping resizes apart. Paints are cancelled before
            // any buffer is disposed.
            await m_resizeSemaphore.WaitAsync();
            await CancelPaintAsync();

            try
            {
                if (!m_resizing)
                {
                    SaveBuffers();
                }

                // Moving the centre by the size change shifts Offset by the same amount. Going
                // from 200x100 to 300x150 moves the centre from (100,50) to (150,75), so Offset
                // gains (50,25).
                Vector2 previousRotatePoint = m_centre;

                DisposeBuffers();

                m_renderSize = m_renderControl.Size;
                m_centre = new Vector2(m_renderSize.Width, m_renderSize.Height) / 2;

                m_windowRenderTarget.Resize(new Size2(m_renderSize.Width, m_renderSize.Height));
                InitialiseBuffers();

                Offset -= previousRotatePoint - m_centre;
                m_bitmapOffset = Offset;

                // A fresh paint token is needed because CancelPaintAsync has just cancelled the
                // old one.
                var token = InitPaintCancelationSource();

                RestoreBuffers(m_bitmaps);
                // Paints at the saved bitmaps' pixel size, so the old content is composited at its
                // original scale.
                await PaintWindowAsync(token, m_rendererCancellationTokenSource.Token, new Size(m_bitmaps[0].PixelSize.Width, m_bitmaps[0].PixelSize.Height));

                OnCentreBufferDrawn(EventArgs.Empty);
            }
            finally 
            {
                m_resizeSemaphore.Release();
                // Outside an interactive resize, the temporary content is replaced right away.
                // Inside one, ResizeEndAsync does this later.
                if (!m_resizing)
                {
                    await ResizeEndAsync();
                }
            }
        }
        
        public void ZoomToHomeBounds()
        {
            FindRectangleF(HomeBounds);
        }
        
        /// <summary>
        /// Centres the rectangle and fits it with a 10% margin; horizontal rotations swap width and
        /// height. Each side counts as at least 10 units, so for 200x100 pixels, a 40x20 rectangle
        /// gives m_zoom 5/1.1 ≈ 4.55, and a 2x2 one gives 10/1.1 ≈ 9.09. No repaint is triggered.
        /// </summary>
        public void FindRectangleF(RectangleF rectf)
        {
            Offset = m_centre - rectf.Center;
            m_bitmapOffset = Offset;

            var pixelsPerMmWidth = m_renderSize.Width / Math.Max(10, Rotation.IsVertical ? rectf.Width : rectf.Height);
            var pixelsPerMmHeight = m_renderSize.Height / Math.Max(10, Rotation.IsVertical ? rectf.Height : rectf.Width);
            m_zoom = Math.Min(pixelsPerMmWidth, pixelsPerMmHeight) / 1.1f;
        }

        /// <summary>
        /// Runs on a thread-pool thread. It draws each layer inside a Direct2D layer whose opacity
        /// comes from GetLayerParams and whose content bounds are the buffer's visible rectangle.
        /// Within a layer, it draws shapes, then lines, then component text, pins and outlines,
        /// checking cancellation before each item. The starting transform is restored at the end.
        /// </summary>
        private void DrawFeatures(IBuffer buffer, CancellationToken paintCancellationToken, IEnumerable<IGeometryLayer> enabledLayers, Color textColor, DrawMode drawMode = DrawMode.All)
        {
            if (paintCancellationToken.IsCancellationRequested || buffer.Target.IsDisposed)
            {
                return;
            }

            var backupTransform = buffer.Target.Transform;
            var rotateTransform = backupTransform * RotateAboutCentre;
            buffer.Target.Transform = rotateTransform;
            
            var targetRect = GetTargetRectangle(buffer);
            var skippedLines = 0;

            // A snapshot, so the lazy layer query is enumerated only once.
            foreach (var layer in enabledLayers.ToList())
            {
                var colourCalculator = new ColourCalculator(layer.Colour);

                var layerInstance = new Layer(buffer.Target);
                var layerParams = GetLayerParams(drawMode, targetRect, layer);
                buffer.Target.PushLayer(ref layerParams, layerInstance);

                using (var brush = new SolidColorBrush(buffer.Target, layer.Colour))
                {
                    var shapes = SelectShapes(drawMode, layer);

                    foreach (var s in shapes)
                    {
                        if (paintCancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        brush.Color = colourCalculator.GetColour(s);

                        // Path geometries are clipped to the target rectangle grown to twice its
                        // width and height, then drawn. Other geometries are drawn whole.
                        if (s.Geometry is PathGeometry)
                        {
                            var rect = new RectangleF(targetRect.X, targetRect.Y, targetRect.Width, targetRect.Height);
                            rect.Inflate(rect.Width / 2, rect.Height / 2);

                            using (var rectGeom = new RectangleGeometry(m_factory2D, rect))
                            {
                                using (var intersected = new PathGeometry(m_factory2D))
                                {
                                    var sink = intersected.Open();
                                    s.Geometry.Combine(rectGeom, CombineMode.Intersect, sink);
                                    sink.Close();

                                    DrawGeometry(buffer, brush, s, intersected);
                                }
                            }
                        }
                        else if (s is UserDefined usr)
                        {
                            var bakTransform = buffer.Target.Transform;

                            var translateTransform = Matrix3x2.Translation(usr.Centre);
                            buffer.Target.Transform = translateTransform * bakTransform;

                            DrawGeometry(buffer, brush, s, s.Geometry);
                            buffer.Target.Transform = bakTransform;
                        }
                        else
                        {
                            var bounds = s.Bounds;
                            if (bounds.Intersects(targetRect))
                            {
                                DrawGeometry(buffer, brush, s, s.Geometry);
                            }
                        }
                    }

                    var lines = SelectLines(drawMode, layer);

                    foreach (var l in lines)
                    {
                        if (paintCancellationToken.IsCancellationRequested)
                        {
                            break;
                        }

                        var bounds = l.Bounds;

                        // cant use screen coordinates for line width as the lines will not be output to the correct size 
                        if (bounds.Intersects(targetRect))
                        {
                            brush.Color = colourCalculator.GetColour(l);
                            // Lines thinner than PixelSize are widened to it so they stay visible
                            // at low zoom.
                            var width = l.Width < PixelSize ? PixelSize : l.Width;
                            buffer.Target.DrawLine(l.Start, l.End, brush, width, l.StrokeStyle);
                        }
                        else
                        {
                            skippedLines++;
                        }
                    }

                    // Component text is drawn at 70% opacity in the given text colour. Pin text
                    // uses the layer brush.
                    var textProps = new BrushProperties { Opacity = 0.7f };
                    using (var textBrush = new SolidColorBrush(buffer.Target, textColor, textProps))
                    {
                        var components = SelectComponents(drawMode, layer);

                        brush.Color = layer.Colour;

                        foreach (var c in components)
                        {
                            if (paintCancellationToken.IsCancellationRequested)
                            {
                                break;
                            }

                            // Text is counter-rotated so it stays upright. The bottom view uses
                            // the opposite rotation.
                            var target = IsBottomView ? InverseRotate : Rotate;

                            var componentTextTransform = Matrix3x2.Translation(Matrix3x2.TransformPoint(FlipTransform, c.Text.Location) + GetTextOffset(c.Text.Layout.Metrics.Height, true));
                            buffer.Target.Transform = target * componentTextTransform * FlipTransform * rotateTransform;
                            buffer.Target.DrawTextLayout(Vector2.Zero, c.Text.Layout, textBrush);

                            // Component text is drawn regardless of bounds. Pins and the outline
                            // are drawn only when the package bounds reach the target.
                            if (c.PackageBounds.Intersects(targetRect))
                            {
                                // Component-local drawing translates to the location, then applies
                                // the rotation. Mirrored components are flipped in X first.
                                Matrix3x2 translateTransform = Matrix3x2.Translation(c.Location) * rotateTransform;
                                if (c.IsMirrored)
                                {
                                    translateTransform = m_flipX * translateTransform;
                                }

                                var pins = SelectPins(drawMode, c);

                                foreach (var p in pins)
                                {
                                    buffer.Target.Transform = translateTransform;
                                    DrawGeometry(buffer, brush, p.Outline, p.Outline.Geometry);

                                    // Offsets the pin label by half its height. The offset is
                                    // mirrored again for mirrored components, so it follows the
                                    // flipped pin positions.
                                    var textOffset = p.Centre - Matrix3x2.TransformPoint(m_flipX, GetTextOffset(p.Text.Layout.Metrics.Height, false));
                                    if (c.IsMirrored)
                                    {
                                        textOffset = Matrix3x2.TransformPoint(m_flipX, textOffset);
                                    }

                                    var pinTextTransform = Matrix3x2.Translation(c.Location + textOffset);
                                    buffer.Target.Transform = target * FlipTransform * pinTextTransform * rotateTransform;
                                    buffer.Target.DrawTextLayout(Vector2.Zero, p.Text.Layout, brush);
                                }

                                buffer.Target.Transform = translateTransform;
                                DrawGeometry(buffer, brush, c.Outline, c.Outline.Geometry);
                            }
                            else
                            {
                                skippedLines++;
                            }
                        }

                        // The transform is reset before PopLayer, so the next layer starts from
                        // the plain rotation.
                        buffer.Target.Transform = rotateTransform;
                        buffer.Target.PopLayer();
                        layerInstance.Dispose();
                    }
                }
            }

            buffer.Target.Transform = backupTransform;
        }

        /// <summary>
        /// Shifts text by half its height along the axis that is vertical on screen for the current
        /// direction. For North with height 12, the shift is (0,6). East and West reverse the sign
        /// for component text in the bottom view.
        /// </summary>
        private Vector2 GetTextOffset(float height, bool isComponentText)
        {
            switch (Rotation.Direction)
            {
                case Direction.North:
                    return new Vector2(0, height / 2);
                case Direction.East:
                    return new Vector2((isComponentText && IsBottomView ? -1 : 1) * height / 2, 0);
                case Direction.West:
                    return new Vector2((isComponentText && IsBottomView ? 1 : -1) * height / 2, 0);
                case Direction.South:
                    return new Vector2(0, -height / 2);
                default:
                    return Vector2.Zero;
            }
        }

        /// <summary>
        /// The highlighted pass draws at full opacity. The other passes multiply the layer opacity
        /// by the component or net opacity; for example, 0.8 × 0.5 gives 0.4.
        /// </summary>
        private LayerParameters GetLayerParams(DrawMode drawMode, RectangleF targetRect, IGeometryLayer layer)
        {
            var layerParams = new LayerParameters();

            if(drawMode == DrawMode.Highlighted)
            {
                layerParams.Opacity = 1f;
            }
            else if(drawMode == DrawMode.NotHighlighted || drawMode == DrawMode.All)
            {
                var opacity = layer.Type == LayerType.Component ? ComponentOpacity : NetOpacity;
                layerParams.Opacity = layer.Opacity * opacity;
            }

            layerParams.ContentBounds = targetRect;
            return layerParams;
        }

        /// <summary>
        /// In the highlighted pass, a highlighted component keeps all its pins; otherwise only
        /// highlighted pins are kept.
        /// </summary>
        private static IEnumerable<Pin> SelectPins(DrawMode drawMode, Component component)
        {
            IEnumerable<Pin> pins = component.Pins;

            if (drawMode == DrawMode.Highlighted && !component.IsHighlighted)
            {
                pins = pins.Where(p => p.Outline.IsHighlighted);
            }

            return pins;
        }

        /// <summary>
        /// In the highlighted pass, only components with anything highlighted are kept. The
        /// not-highlighted pass keeps every component, so highlighted components are drawn in both
        /// passes.
        /// </summary>
        private static IEnumerable<Component> SelectComponents(DrawMode drawMode, IGeometryLayer layer)
        {
            IEnumerable<Component> comps = layer.Components;

            if (drawMode == DrawMode.Highlighted)
            {
                comps = comps.Where(c => c.IsAnythingHighlighted);
            }

            return comps;
        }

        /// <summary>
        /// The split passes filter by the highlight flag; All returns every line.
        /// </summary>
        private static IEnumerable<Line> SelectLines(DrawMode drawMode, IGeometryLayer layer)
        {
            return drawMode == DrawMode.All ? layer.Lines : layer.Lines.Where(l => l.IsHighlighted == (drawMode == DrawMode.Highlighted));
        }

        private static IEnumerable<Shape> SelectShapes(DrawMode drawMode, IGeometryLayer layer)
        {
            return drawMode == DrawMode.All ? layer.Shapes : layer.Shapes.Where(s => s.IsHighlighted == (drawMode == DrawMode.Highlighted));
        }

        /// <summary>
        /// Filled shapes ignore width. Outlines are stroked at no less than PixelSize.
        /// </summary>
        private void DrawGeometry(IBuffer buffer, SolidColorBrush brush, Shape shape, Geometry geometry)
        {
            if (shape.Fill)
            {
                buffer.Target.FillGeometry(geometry, brush);
            }
            else
            {
                var width = shape.Width < PixelSize ? PixelSize : shape.Width;

                buffer.Target.DrawGeometry(geometry, brush, width, shape.StrokeStyle);
            }
        }

        /// <summary>
        /// Computes the layout-space area a buffer covers. It is centred on the offset from the
        /// view centre, moved by the buffer's translation in layout units, and sized using Zoom,
        /// which is m_zoom divided by DotsPerMillimetre. Horizontal rotations swap width and
        /// height.
        /// </summary>
        private RectangleF GetTargetRectangle(IBuffer buffer)
        {
            var deltaScreenCoords = (Offset - m_centre) * -1;
            var targetPosition = Matrix3x2.TransformPoint(buffer.Translation, Vector2.Zero) / m_zoom;
            Vector2 position;
            var sizeX = Rotation.IsVertical ? buffer.Target.Size.Width : buffer.Target.Size.Height;
            var sizeY = Rotation.IsVertical ? buffer.Target.Size.Height : buffer.Target.Size.Width;

            // Strip buffers are wider than the screen, so their X translation is left out.
            if (sizeX > m_renderSize.Width)
            {
                position = new Vector2(deltaScreenCoords.X, deltaScreenCoords.Y - targetPosition.Y);
            }
            else
            {
                position = new Vector2(deltaScreenCoords.X - targetPosition.X, deltaScreenCoords.Y - targetPosition.Y);
            }

            var width = sizeX / Zoom;
            var height = sizeY / Zoom;
            return new RectangleF(position.X - width / 2, position.Y - height / 2, width, height);
        }

        /// <summary>
        /// Holds the draw semaphore so no buffer or window drawing runs. Each call must be paired
        /// with Continue.
        /// </summary>
        public async Task PauseAsync()
        {
            await m_drawSemaphore.WaitAsync();
        }

        public void Continue()
        {
            ReleaseDrawSemaphore();
        }

        /// <summary>
        /// Draws one buffer under the draw semaphore. Image layers use the rotated transform, while
        /// geometry uses the unrotated one because DrawFeatures adds the rotation itself. The
        /// profile is drawn last. A null-reference or SharpDX failure triggers ReInitialise, and
        /// the semaphore is released on every path.
        /// </summary>
        private async Task DrawBitmapAsync(IBuffer buffer, CancellationToken paintCancellationToken, Matrix3x2 transform, Color textColor, Color profileColour)
        {
            await m_drawSemaphore.WaitAsync();
            
            try
            {
                var defaultTransform = GetZoomScrollMatrix() * buffer.Translation * transform;
                var rotatedTransform = defaultTransform * RotateAboutCentre;
                buffer.Target.Transform = rotatedTransform;
                buffer.Target.BeginDraw();

                await DrawImageLayers(buffer);

                // Layers other than the top or bottom component layer are drawn first, so that
                // layer ends up on top.
                string upperLayerName = IsBottomView ? "comp_+_bot" : "comp_+_top";
                var lowerLayers = m_enabledLayers.Where(l => l.Name != upperLayerName);
                buffer.Target.Transform = defaultTransform;
                await DrawLayersAsync(buffer, textColor, lowerLayers, paintCancellationToken);

                var upperLayers = m_enabledLayers.Where(l => l.Name == upperLayerName);
                await DrawLayersAsync(buffer, textColor, upperLayers, paintCancellationToken);

                buffer.Target.Transform = rotatedTransform;
                DrawProfile(buffer, profileColour);
                buffer.Target.EndDraw();
            }
            catch (Exception e) when (e is NullReferenceException || e is SharpDX.SharpDXException)
            {
                ReInitialise(e);
            }
            finally
            {
                ReleaseDrawSemaphore();      
            }
        }

        /// <summary>
        /// The outline is drawn at minimum pixel width in the given colour; nothing is drawn when
        /// Profile is null.
        /// </summary>
        private void DrawProfile(IBuffer buffer, Color profileColour)
        {
            if (Profile != null)
            {
                using (var brush = new SolidColorBrush(buffer.Target, profileColour))
                {
                    buffer.Target.DrawGeometry(Profile.Geometry, brush, PixelSize);
                }
            }
        }

        /// <summary>
        /// When anything is highlighted, the function draws two passes so highlighted items land on
        /// top. Otherwise it draws a single pass. Both run on the thread pool.
        /// </summary>
        private async Task DrawLayersAsync(IBuffer buffer, Color textColor, IEnumerable<IGeometryLayer> layers, CancellationToken paintCancellationToken)
        {
            bool anyComponentHighlighted = layers.Any(l => l.IsAnythingHighlighted);
            if (anyComponentHighlighted)
            {
                await Task.Run(() => DrawFeatures(buffer, paintCancellationToken, layers, textColor, DrawMode.NotHighlighted)).ConfigureAwait(false);
                await Task.Run(() => DrawFeatures(buffer, paintCancellationToken, layers, textColor, DrawMode.Highlighted)).ConfigureAwait(false);
            }
            else
            {
                await Task.Run(() => DrawFeatures(buffer, paintCancellationToken, layers, textColor)).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// The top view reverses the collection order. The stable sorts then put non-component
        /// layers first and components last, with signal layers last within each group.
        /// </summary>
        private void GetEnabledLayers()
        {
            IEnumerable<IGeometryLayer> geometryLayers = m_layerCollection.EnabledGeometryLayers;
            if (!IsBottomView)
            {
                geometryLayers = geometryLayers.Reverse();
            }

            geometryLayers = geometryLayers.OrderBy(l => l.Type == LayerType.Component).ThenBy(l => l.Type == LayerType.Signal);

            m_enabledLayers = geometryLayers;
        }

        /// <summary>
        /// Window buffers draw the collection's image layers directly. Other targets, such as WIC
        /// exports, get each image decoded onto their own target and disposed after drawing,
        /// because Direct2D bitmaps belong to the target that created them.
        /// </summary>
        private async Task DrawImageLayers(IBuffer buffer)
        {
            if (buffer is BitmapBuffer)
            {
                DrawImageLayers(buffer, m_layerCollection.EnabledImageLayers);
            }
            else
            {
                var imageLayerList = new List<ImageLayer>();

                foreach (var layer in m_layerCollection.EnabledImageLayers)
                {
                    var wicImageLayer = new ImageLayer(layer.Name);
                    await wicImageLayer.DecodeFeatureAsync(layer.ImageFeature, buffer.Target);
                    wicImageLayer.Opacity = layer.Opacity;
                    imageLayerList.Add(wicImageLayer);
                }

                DrawImageLayers(buffer, imageLayerList);

                foreach (var l in imageLayerList)
                {
                    l.Dispose();
                }
            }
        }

        /// <summary>
        /// Applies each layer's own transform on top of the buffer transform, then restores the
        /// buffer transform for the next layer.
        /// </summary>
        private static void DrawImageLayers(IBuffer buffer, IEnumerable<ImageLayer> enabledImageLayers)
        {
            var originalTransform = buffer.Target.Transform;

            foreach (var layer in enabledImageLayers)
            {
                buffer.Target.Transform = layer.Transform * buffer.Target.Transform;
                buffer.Target.DrawBitmap(layer.Bitmap, layer.Bounds, layer.Opacity, SharpDX.Direct2D1.BitmapInterpolationMode.Linear);
                buffer.Target.Transform = originalTransform;
            }
        }

        public async Task DrawCentreBitmapAsync(CancellationToken paintCancellationToken)
        {
            await DrawBitmapAsync(m_buffers[0], paintCancellationToken, Matrix3x2.Identity, m_textColor, m_profileColor).ConfigureAwait(false);
        }

        /// <summary>
        /// Clears every buffer to black, outside the draw semaphore.
        /// </summary>
        private void ClearAllBuffers()
        {
            foreach (var buf in m_buffers)
            {        
                ClearBuffer(buf, m_backgroundColor);
            }
        }

        private static void ClearBuffer(IBuffer buffer, Color colour)
        {
            buffer.Target.BeginDraw();
            buffer.Target.Clear(colour);
            buffer.Target.EndDraw();
        }

        /// <summary>
        /// Draws the neighbours in order from index 1, stopping as soon as the paint is cancelled.
        /// </summary>
        private async Task DrawBuffersAsync(CancellationToken paintCancellationToken)
        {
            for (var i = 1; i < m_buffers.Count; i++)
            {
                if (paintCancellationToken.IsCancellationRequested)
                {
                    return;
                }

                await DrawBitmapAsync(m_buffers[i], paintCancellationToken, Matrix3x2.Identity, m_textColor, m_profileColor);
            }
        }

        /// <summary>
        /// Applies a computed view without repainting.
        /// </summary>
        public void UpdateView(RenderView view)
        {
            SetOffset(view.Offset);
            Zoom = view.Zoom;
        }

        /// <summary>
        /// Cancels the renderer-wide source for good, then waits for any resize and paint still
        /// running.
        /// </summary>
        public async Task CancelAllAsync()
        {
            m_rendererCancellationTokenSource.Cancel();
            if(m_resizeTask != null)
            {
                await m_resizeTask;
            }
            await CancelPaintAsync().ConfigureAwait(false);
        }

        /// <summary>
        /// Cancels and then awaits the last started tasks. Tasks that have already finished return
        /// at once, and the fields are not cleared.
        /// </summary>
        public async Task CancelPaintAsync()
        {
            m_paintCancellationTokenSource?.Cancel();

            if (m_drawCentreBitmapTask != null)
            {
                await m_drawCentreBitmapTask.ConfigureAwait(false);
            }

            if (m_paintWindowTask != null)
            {
                await m_paintWindowTask.ConfigureAwait(false);
            }

            if (m_drawBuffersTask != null)
            {
                await m_drawBuffersTask.ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Reuses the current source until it has been cancelled, then replaces it. It returns the
        /// token later paints check.
        /// </summary>
        private CancellationToken InitPaintCancelationSource()
        {
            if (m_paintCancellationTokenSource == null)
            {
                m_paintCancellationTokenSource = new CancellationTokenSource();
            }
            else if (m_paintCancellationTokenSource.IsCancellationRequested)
            {
                m_paintCancellationTokenSource.Dispose();
                m_paintCancellationTokenSource = new CancellationTokenSource();
            }

            return m_paintCancellationTokenSource.Token;
        }

        public async Task RePaintAsync()
        {
            await RePaintAsync(m_rendererCancellationTokenSource.Token);
        }

        /// <summary>
        /// Skipped while a pan is uncommitted (Offset differs from m_bitmapOffset). Commit the pan
        /// with SetOffset or UpdateView first.
        /// </summary>
        private async Task RePaintAsync(CancellationToken rendererCancellationToken)
        {
            GetEnabledLayers();

            if (rendererCancellationToken.IsCancellationRequested)
            {
                return;
            }

            if (Offset != m_bitmapOffset)
            {
                return;
            }

            var paintCancellationToken = InitPaintCancelationSource();
           
            ClearAllBuffers();

            // The centre draw requests the draw semaphore before the window paint does, so the
            // window normally shows the freshly drawn centre.
            m_drawCentreBitmapTask = DrawCentreBitmapAsync(paintCancellationToken);
            m_paintWindowTask = PaintWindowAsync(paintCancellationToken, rendererCancellationToken, m_renderSize);

            m_drawBuffersTask = DrawBuffersAsync(paintCancellationToken);
            
            await m_drawCentreBitmapTask;
            await m_paintWindowTask;

            // Raised once the centre is visible. The neighbours then finish in the background and
            // appear on the next window paint.
            OnCentreBufferDrawn(EventArgs.Empty);

            await m_drawBuffersTask;
        }

        /// <summary>
        /// Adds the drag to Offset in screen pixels, Y-flipped for the top view. Dragging (10,5)
        /// adds (10,-5). m_bitmapOffset stays put, so only a recomposite of the existing bitmaps
        /// happens.
        /// </summary>
        public async Task PanMouseMoveAsync(Point lastPos, Point endPos)
        {
            var startVector = new Vector2(lastPos.X, lastPos.Y);
            var endVector = new Vector2(endPos.X, endPos.Y);
            var d = endVector - startVector;
            Offset += Matrix3x2.TransformPoint(FlipTransform, d);
            await CancelPaintAsync();
            var paintCancellationToken = InitPaintCancelationSource();
            await PaintWindowAsync(paintCancellationToken, m_rendererCancellationTokenSource.Token, m_renderSize);
        }

        /// <summary>
        /// Converts the pan delta into layout units, undoing rotation. At zoom 10 facing North, a
        /// 20-pixel drag adds 2.
        /// </summary>
        public Vector2 GetOffsetOnPanMouseUp()
        {
            return m_bitmapOffset + Matrix3x2.TransformPoint(InverseRotate, MouseDelta) / m_zoom;
        }

        public Geometry GetComponentGeometry(Component component)
        {
            return GetTranslatedGeometry(component, component.Outline.Geometry);
        }

        public Geometry GetPinGeometry(Component component, Pin pin)
        {
            return GetTranslatedGeometry(component, pin.Outline.Geometry);
        }

        /// <summary>
        /// Builds a new transformed geometry in layout coordinates, mirrored in X for mirrored
        /// components. The caller disposes it.
        /// </summary>
        private Geometry GetTranslatedGeometry(Component component, Geometry geometry)
        {
            var transform = Matrix3x2.Translation(component.Location);
            if (component.IsMirrored)
            {
                transform = m_flipX * transform;
            }

            return new TransformedGeometry(m_factory2D, geometry, transform);
        }

        /// <summary>
        /// A two-point open path. The line width is not part of the geometry.
        /// </summary>
        public Geometry GetLineGeometry(Line line)
        {
            var lineGeometry = new PathGeometry(m_factory2D);
            var sink = lineGeometry.Open();
            sink.BeginFigure(line.Start, FigureBegin.Filled);
            sink.AddLines(new RawVector2[] {line.End});
            sink.EndFigure(FigureEnd.Open);
            sink.Close();
            return lineGeometry;
        }

        /// <summary>
        /// Maps layout to bitmap pixels for export. The origin moves to the bottom, or to the
        /// bottom-right for the bottom view, and horizontal top views are rotated 180 degrees about
        /// the centre.
        /// </summary>
        private async Task<WicBuffer> RenderToWicAsync(SharpDX.WIC.Bitmap wicBitmap, WicRenderTarget wicRenderTarget, Color textColor, Color profileColor, Color backgroundColor)
        {
            var buffer = new WicBuffer(wicRenderTarget, wicBitmap);

            var wicTransform = FlipTransform * Matrix3x2.Translation(IsBottomView ? m_renderSize.Width : 0, m_renderSize.Height);

            if (Rotation.IsHorizontal && !IsBottomView)
            {
                wicTransform *= Matrix3x2.Rotation((float)Math.PI, m_centre);
            }

            ClearBuffer(buffer, backgroundColor);

            await DrawBitmapAsync(buffer, CancellationToken.None, wicTransform, textColor, profileColor);

            return buffer;
        }

        public WicRenderTarget CreateWicRenderTarget(SharpDX.WIC.Bitmap wicBitmap)
        {
            RenderTargetProperties props = new RenderTargetProperties(RenderTargetType.Default, m_pixelFormat, 0, 0, RenderTargetUsage.None, FeatureLevel.Level_DEFAULT);
            return new WicRenderTarget(m_factory2D, wicBitmap, props);
        }

        /// <summary>
        /// Creates a bitmap at the current render size in the same premultiplied BGRA layout the
        /// frame encoder is set to.
        /// </summary>
        public SharpDX.WIC.Bitmap CreateWicBitmap()
        {
            using (var imagingFactory = new ImagingFactory())
            {
                return new SharpDX.WIC.Bitmap(imagingFactory, m_renderSize.Width, m_renderSize.Height, PixelFormat.Format32bppPBGRA, BitmapCreateCacheOption.CacheOnDemand);
            }
        }

        /// <summary>
        /// Matches the extension case-insensitively. Any other extension, such as ".jpeg", returns
        /// null, and the export then writes nothing.
        /// </summary>
        private BitmapEncoder GetBitmapEncoder(string fileName, ImagingFactory imagingFactory)
        {
            switch (Path.GetExtension(fileName).ToLower())
            {
                case ".jpg":
                    return new JpegBitmapEncoder(imagingFactory);

                case ".bmp":
                    return new BmpBitmapEncoder(imagingFactory);

                case ".png":
                    return new PngBitmapEncoder(imagingFactory);

                case ".gif":
                    return new GifBitmapEncoder(imagingFactory);

                case ".tif":
                    return new TiffBitmapEncoder(imagingFactory);
            }

            return null;
        }

        /// <summary>
        /// Print output uses black text and profile on a transparent background. The path argument
        /// only selects the encoder.
        /// </summary>
        public async Task ExportImageAsync(Stream stream, bool formatForPrint = false, string path = ".png")
        {
            using (var imagingFactory = new ImagingFactory())
            {
                using (var bitmapEncoder = GetBitmapEncoder(path, imagingFactory) )
                {
                    if(bitmapEncoder == null)
                    {
                        return;
                    }

                    var black = Color.Black;
                    Color textColour = formatForPrint ? black : m_textColor;
                    Color profileColour = formatForPrint ? black : m_profileColor;
                    Color backgroundColour = formatForPrint ? m_backgroundColor.MakeTransparent() : m_backgroundColor;
                    await RenderImageAsync(stream, bitmapEncoder, textColour, profileColour, backgroundColour);
                }
            }
        }

        public async Task ExportImageAsync(string path)
        {
            using (var stream = new FileStream(path, FileMode.Create))
            {
                await ExportImageAsync(stream, false, path);
            }
        }
        
        /// <summary>
        /// WIC needs this order: initialise the encoder on the stream, configure the frame, render
        /// into the bitmap, write it, commit the frame and then the encoder.
        /// </summary>
        private async Task RenderImageAsync(Stream stream, BitmapEncoder bitmapEncoder, Color textColour, Color profileColor, Color backgroundColor)
        {
            GetEnabledLayers();

            bitmapEncoder.Initialize(stream);
            using (var wicBitmap = CreateWicBitmap())
            {
                using (var wicRenderTarget = CreateWicRenderTarget(wicBitmap))
                {
                    using (var frameEncoder = new BitmapFrameEncode(bitmapEncoder))
                    {
                        frameEncoder.Initialize();

                        frameEncoder.SetSize(m_renderSize.Width, m_renderSize.Height);
                        var format = PixelFormat.Format32bppPBGRA;
                        frameEncoder.SetPixelFormat(ref format);

                        var buffer = await RenderToWicAsync(wicBitmap, wicRenderTarget, textColour, profileColor, backgroundColor);

                        frameEncoder.WriteSource(wicBitmap);
                        frameEncoder.Commit();
                        bitmapEncoder.Commit();
                    }
                }
            }
        }

        /// <summary>
        /// Clearing the list leaves Count at zero, which ResizeTaskAsync treats as not initialised.
        /// </summary>
        private void DisposeBuffers()
        {
            foreach (var buffer in m_buffers)
            {
                buffer.Dispose();
            }
            m_buffers.Clear();
        }

        public void Dispose()
        {
            Dispose(true);
        }
        
        /// <summary>
        /// Runs once. It frees the layer values, profile, buffers, window target, factory, paint
        /// source, semaphores and saved bitmaps. With SharpDX object tracking on, it then lists any
        /// remaining live objects.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed && disposing)
            {
                foreach(var kvp in m_layerCollection)
                {
                    kvp.Value?.Dispose();
                }
                Profile?.Dispose();
                DisposeBuffers();
                m_windowRenderTarget?.Dispose();
                m_factory2D?.Dispose();

                if (m_paintCancellationTokenSource != null)
                {
                    m_paintCancellationTokenSource.Dispose();
                    m_paintCancellationTokenSource = null;
                }

                m_drawSemaphore.Dispose();
                m_resizeSemaphore.Dispose();

                foreach(var b in m_bitmaps)
                {
                    b?.Dispose();
                }

                m_disposed = true;
                
                if (Configuration.EnableObjectTracking)
                {
                    List<SharpDX.Diagnostics.ObjectReference> activeObjects = SharpDX.Diagnostics.ObjectTracker.FindActiveObjects();
                    if (activeObjects.Count > 1)
                    {
                        OutputSource.Print.WriteLine("\r\nUndisposed SharpDX resources found :\r\n");
                        string undisposed = SharpDX.Diagnostics.ObjectTracker.ReportActiveObjects();
                        OutputSource.Print.WriteLine(undisposed);
                    }
                }
            }
        }

        /// <summary>
        /// All is the single-pass mode. NotHighlighted and Highlighted are the two passes used when
        /// something is highlighted.
        /// </summary>
        private enum DrawMode
        {
            Highlighted,
            NotHighlighted,
            All,
        }
    }
}
