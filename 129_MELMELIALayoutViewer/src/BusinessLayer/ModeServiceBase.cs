/*
 * Base class for the viewer's mouse-mode services. It holds the form, geometry selector, render
 * task manager and renderer that every mode shares. It also gives no-op defaults for the mouse
 * handlers and the Enter, Exit and StateChanged hooks, which derived modes override. A derived
 * mode lists the items to highlight through Transients, and SetTransients turns them into renderer
 * geometries and line segments.
 */
using ColorMine.ColorSpaces;
using ProjectClasses.Controls;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using MELMELIA.Controls;
using MELMELIA.LayoutViewer.PresentationLayer;
using MELMELIA.LayoutViewer.Shapes;
using Point = System.Drawing.Point;
using Vector2 = SharpDX.Vector2;


namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal abstract class ModeServiceBase : IDisposable
    {
        /// <summary>
        /// The constructor does not check this for null, and SetTransients copes with a null
        /// selector.
        /// </summary>
        protected readonly GeometrySelector m_geometrySelector;
        protected readonly IRenderTaskManager m_renderTaskManager;
        protected readonly IRenderer m_renderer;
        protected readonly ILayoutForm m_layoutForm;

        protected ModeServiceBase(
            ILayoutForm layoutForm, 
            GeometrySelector geometrySelector,
            IRenderTaskManager renderTaskManager,
            IRenderer renderer)
        {
            m_geometrySelector = geometrySelector;
            m_renderTaskManager = renderTaskManager;
            m_renderer = renderer;
            m_layoutForm = layoutForm;
        }

        /// <summary>
        /// There is no finalizer, so Dispose(bool) is only ever reached with true; derived modes
        /// release their resources by overriding it.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Each default handler completes at once, so a mode overrides only the mouse events it
        /// reacts to.
        /// </summary>
        public virtual Task OnMouseDownAsync(Point p)
        {
            return Task.CompletedTask;
        }

        public virtual Task OnLeftMouseMoveAsync(Point p)
        {
            return Task.CompletedTask;
        }

        public virtual Task OnMouseMoveAsync(Point p)
        {
            return Task.CompletedTask;
        }

        public virtual Task OnMouseUpAsync(Point p)
        {
            return Task.CompletedTask;
        }

        public virtual void Enter()
        {

        }

        public virtual void Exit()
        {
            
        }

        public virtual void StateChanged()
        {

        }

        public void SetCircuitViewItem(ISelectable selectable)
        {
            // The selectable's runtime type picks the circuit view call; any other ISelectable
            // leaves the view unchanged.
            switch (selectable)
            {
                case SelectableComponent c:
                    m_layoutForm.CircuitView.SetDevice(new Common.DeviceDescriptor(m_layoutForm.Board, c.Component.Reference));
                    m_layoutForm.CircuitView.InsertItemText(c.Component.Reference);
                    return;

                case SelectableNet n:
                    m_layoutForm.CircuitView.SetNet(new Common.NetDescriptor(m_layoutForm.Board, n.Net.Name));
                    m_layoutForm.CircuitView.InsertItemText($"Net {n.Net.Name}");
                    return;

                case SelectablePin p:
                    m_layoutForm.CircuitView.SetPin(new Common.PinDescriptor(new Common.DeviceDescriptor(m_layoutForm.Board, p.Component.Reference), p.ComponentPin.Name));
                    m_layoutForm.CircuitView.InsertItemText($"Pin {p.Reference}");
                    return;
            }
        }

        /// <summary>
        /// Rebuilds the renderer's transient overlay from the current Transients, replacing all
        /// three lists on every call.
        /// </summary>
        public void SetTransients()
        {
            var geometries = new List<Geometry>();
            var lines = new List<(Vector2, Vector2)>();

            // With no selector the lambda never runs, so the transients end up as empty lists. The
            // HashSet is a snapshot of Transients taken before visiting.
            m_geometrySelector?.VisitObjects((selectable, drawObject) =>
            {
                switch (drawObject)
                {
                    case Component c:
                        var geometry = m_renderer.GetComponentGeometry(c);
                        geometries.Add(geometry);
                        break;

                    case ValueTuple<Component, MELMELIA.LayoutViewer.Shapes.Pin> tuple:
                        var (component, pin) = tuple;
                        var pinGeometry = m_renderer.GetPinGeometry(component, pin);
                        geometries.Add(pinGeometry);
                        break;

                    // Surface objects add nothing; cases are tested top to bottom, so a Surface
                    // that is also a Shape stops here before the Shape case.
                    case Surface s:
                        break;
                        
                    case Shape shape:
                        geometries.Add(shape.BoardGeometry);
                        break;
                    
                    case Line line:
                        lines.Add((line.Start, line.End));
                        break;

                    // Returning from the lambda only skips this object, just as break would.
                    default:
                        return;
                }
            }, new HashSet<ISelectable>(Transients), SelectionType.Any);

            m_renderer.Transients.Geometries = geometries;
            // Rectangles are always reset to empty, dropping any left from an earlier call.
            m_renderer.Transients.Rectangles = new List<RawRectangleF>();
            m_renderer.Transients.LineSegments = lines;
        }

        protected virtual IEnumerable<ISelectable> Transients => Enumerable.Empty<ISelectable>();

        protected void DisplayToolTip(RawVector2 point, ISelectable selectable)
        {
            // Maps the render point back to form coordinates and shifts the tip by 10 on each
            // axis, so a point that maps to (100, 50) places it at (110, 60). A null selectable
            // gives null text.
            var p = m_renderer.GetInversePosition(point);
            p.Offset(10, 10);
            m_layoutForm.ShowToolTip(p, selectable?.Reference);
        }
    }
}
