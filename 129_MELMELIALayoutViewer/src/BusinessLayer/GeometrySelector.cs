using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SharpDX;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using MELMELIA.Common;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb;
using Component = MELMELIA.LayoutViewer.Shapes.Component;
using OdbComponent = MELMELIA.Odb.Eda.Component;
using Layer = MELMELIA.Odb.Layer;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>
    /// Links what is drawn on each read layer (shapes, lines, components and their pins) to the
    /// selectable it belongs to (net, component, pin), and answers the hit tests of the mouse modes.
    /// </summary>
    internal class GeometrySelector
    {
        /// <summary>How near, in screen pixels, the mouse must be to pick something.</summary>
        private const float PickDistancePixels = 10;

        private readonly IRenderer m_renderer;
        private readonly OdbReader m_odbReader;
        private readonly IndexedGeometryCache m_indexingCache;
        private readonly CancellationToken m_cancelToken;
        private readonly ILayerCollection m_layers;

        /// <summary>Per layer name: the ODB layer and, per selectable, its draw objects on that layer.</summary>
        private readonly Dictionary<string, (Layer OdbLayer, Dictionary<ISelectable, List<object>> Objects)> m_layerObjects =
            new Dictionary<string, (Layer, Dictionary<ISelectable, List<object>>)>();

        public GeometrySelector(IRenderer renderer, OdbReader odbReader, IndexedGeometryCache indexingCache,
                                CancellationToken cancelToken, ILayerCollection layers)
        {
            m_renderer = renderer;
            m_odbReader = odbReader;
            m_indexingCache = indexingCache;
            m_cancelToken = cancelToken;
            m_layers = layers;
        }

        public IEnumerable<NetDescriptor> NetDescriptors { get; private set; } = Enumerable.Empty<NetDescriptor>();
        public IEnumerable<DeviceDescriptor> ComponentDescriptors { get; private set; } = Enumerable.Empty<DeviceDescriptor>();
        public IEnumerable<PinDescriptor> PinDescriptors { get; private set; } = Enumerable.Empty<PinDescriptor>();

        /// <summary>Per signal layer: the pad shapes of each component pin.</summary>
        public Dictionary<Layer, Dictionary<ISelectable, List<List<Shape>>>> PadCache { get; } =
            new Dictionary<Layer, Dictionary<ISelectable, List<List<Shape>>>>();

        /// <summary>Builds the net, device and pin lists of the board from its ODB++ data.</summary>
        public async Task InitialiseAsync()
        {
            string board = m_odbReader.BoardName;
            var nets = await m_odbReader.GetNetsAsync().ConfigureAwait(false);
            NetDescriptors = nets.Select(n => new NetDescriptor(board, n.Name)).ToList();

            var components = await GetOdbComponentsAsync().ConfigureAwait(false);
            ComponentDescriptors = components.Select(c => new DeviceDescriptor(board, c.Reference)).ToList();
            PinDescriptors = components
                .SelectMany(c => c.Pins.Select(p => new PinDescriptor(new DeviceDescriptor(board, c.Reference), p.Name)))
                .ToList();
        }

        /// <summary>Records the selectables of a layer that has just been read.</summary>
        public async Task InitialiseLayerAsync(Layer odbLayer, GeometryLayer layer)
        {
            if (layer == null)
            {
                return;
            }

            var objects = new Dictionary<ISelectable, List<object>>();

            void Add(ISelectable selectable, object drawObject)
            {
                if (!objects.TryGetValue(selectable, out var list))
                {
                    objects[selectable] = list = new List<object>();
                }

                list.Add(drawObject);
            }

            foreach (Shape shape in layer.Shapes)
            {
                if (m_cancelToken.IsCancellationRequested) return;
                var net = shape.Feature == null ? null : await odbLayer.GetNetForFeatureAsync(shape.Feature).ConfigureAwait(false);
                if (net != null) Add(new SelectableNet(net), shape);
            }

            foreach (Line line in layer.Lines)
            {
                if (m_cancelToken.IsCancellationRequested) return;
                var net = await odbLayer.GetNetForFeatureAsync(line.Feature).ConfigureAwait(false);
                if (net != null) Add(new SelectableNet(net), line);
            }

            if (layer.Components.Any())
            {
                var odbComponents = (await odbLayer.GetComponentsAsync().ConfigureAwait(false))
                    .GroupBy(c => c.Reference).ToDictionary(g => g.Key, g => g.First());

                foreach (Component component in layer.Components)
                {
                    Add(new SelectableComponent(component), component);
                    if (!odbComponents.TryGetValue(component.Reference, out OdbComponent odbComponent))
                    {
                        continue;
                    }

                    foreach (Pin pin in component.Pins)
                    {
                        var componentPin = odbComponent.Pins.FirstOrDefault(p => p.Name == pin.Name);
                        if (componentPin != null) Add(new SelectablePin(odbComponent, componentPin), (component, pin));
                    }
                }
            }

            if (odbLayer.Type == LayerType.Signal || odbLayer.Type == LayerType.Power_Ground || odbLayer.Type == LayerType.Mixed)
            {
                await CachePadsAsync(odbLayer, layer).ConfigureAwait(false);
            }

            lock (m_layerObjects)
            {
                m_layerObjects[layer.Name] = (odbLayer, objects);
            }
        }

        private async Task CachePadsAsync(Layer odbLayer, GeometryLayer layer)
        {
            var pads = new Dictionary<ISelectable, List<List<Shape>>>();
            foreach (OdbComponent component in await GetOdbComponentsAsync().ConfigureAwait(false))
            {
                foreach (var componentPin in component.Pins)
                {
                    if (m_cancelToken.IsCancellationRequested) return;
                    var features = (await odbLayer.GetFeaturesForPinAsync(componentPin).ConfigureAwait(false)).ToList();
                    var shapes = layer.Shapes.Where(s => features.Contains(s.Feature)).ToList();
                    if (shapes.Count == 0) continue;

                    var pin = new SelectablePin(component, componentPin);
                    if (!pads.TryGetValue(pin, out var list))
                    {
                        pads[pin] = list = new List<List<Shape>>();
                    }

                    list.Add(shapes);
                }
            }

            lock (PadCache)
            {
                PadCache[odbLayer] = pads;
            }
        }

        private async Task<List<OdbComponent>> GetOdbComponentsAsync()
        {
            var components = new List<OdbComponent>();
            foreach (string name in new[] { "comp_+_top", "comp_+_bot" })
            {
                Layer layer = m_odbReader.OdbLayers[name];
                if (layer != null)
                {
                    components.AddRange(await layer.GetComponentsAsync().ConfigureAwait(false));
                }
            }

            return components;
        }

        /// <summary>The read layers that are switched on, with their ODB layer.</summary>
        public IEnumerable<(IGeometryLayer geometryLayer, Layer layer, string layerName)> GetEnabledLayers()
        {
            List<KeyValuePair<string, (Layer OdbLayer, Dictionary<ISelectable, List<object>> Objects)>> entries;
            lock (m_layerObjects)
            {
                entries = m_layerObjects.ToList();
            }

            foreach (var entry in entries)
            {
                if (m_layers.ContainsKey(entry.Key) && m_layers[entry.Key] is IGeometryLayer geometryLayer && geometryLayer.Enabled)
                {
                    yield return (geometryLayer, entry.Value.OdbLayer, entry.Key);
                }
            }
        }

        /// <summary>Calls the visitor with every draw object, on every enabled layer, of the given selectables.</summary>
        public void VisitObjects(Action<ISelectable, object> visitor, HashSet<ISelectable> selectables, SelectionType type)
        {
            foreach (var (geometryLayer, layer, _) in GetEnabledLayers())
            {
                VisitObjectsInLayer(visitor, geometryLayer, layer, selectables, type);
            }
        }

        public void VisitObjectsInLayer(Action<ISelectable, object> visitor, IGeometryLayer geometryLayer, Layer layer,
                                        HashSet<ISelectable> selectables, SelectionType type)
        {
            if (!m_layerObjects.TryGetValue(layer.Name, out var entry))
            {
                return;
            }

            foreach (ISelectable selectable in selectables)
            {
                if (selectable != null && IsOfType(selectable, type) && entry.Objects.TryGetValue(selectable, out var drawObjects))
                {
                    foreach (object drawObject in drawObjects)
                    {
                        visitor(selectable, drawObject);
                    }
                }
            }
        }

        /// <summary>
        /// The selectable of the given type whose geometry is nearest the point, within a few pixels,
        /// with the nearest point of that geometry. For points, the nearest geometry point is picked.
        /// </summary>
        public (ISelectable, Vector2) FindNearestSelectable(SelectionType type, Vector2 point)
        {
            double limit = GetPickDistance();
            ISelectable nearest = null;
            Vector2 nearestPoint = point;
            SelectionType searchType = type == SelectionType.Points ? SelectionType.Any : type;

            foreach (var (selectable, drawObject) in GetObjects(searchType))
            {
                double distance = GetDistance(drawObject, point, out Vector2 objectPoint);
                if (distance < limit)
                {
                    limit = distance;
                    nearest = selectable;
                    nearestPoint = objectPoint;
                }
            }

            if (type == SelectionType.Points)
            {
                return (new SelectablePoint(nearestPoint), nearestPoint);
            }

            return (nearest, nearestPoint);
        }

        /// <summary>The selectables of the given type with a draw object lying wholly in the rectangle.</summary>
        public List<ISelectable> FindSelectablesInRectangle(SelectionType type, RawRectangleF rectangle)
        {
            var found = new List<ISelectable>();
            foreach (var (selectable, drawObject) in GetObjects(type))
            {
                if (!found.Contains(selectable) && Contains(rectangle, GetBounds(drawObject)))
                {
                    found.Add(selectable);
                }
            }

            return found;
        }

        /// <summary>Highlights (or clears) every draw object of the selectables.</summary>
        public void SelectSelectables(SelectionType type, List<ISelectable> selectables, bool select)
        {
            VisitObjects((_, drawObject) =>
            {
                switch (drawObject)
                {
                    case ValueTuple<Component, Pin> componentPin:
                        componentPin.Item2.Outline.IsHighlighted = select;
                        break;
                    case Component component:
                        component.IsHighlighted = select;
                        break;
                    case Shape shape:
                        shape.IsHighlighted = select;
                        break;
                    case Line line:
                        line.IsHighlighted = select;
                        break;
                }
            }, new HashSet<ISelectable>(selectables.Where(s => s != null)), type);
        }

        public ISelectable FindSelectableByDescriptor(IDescriptor descriptor)
        {
            switch (descriptor)
            {
                case NetDescriptor net:
                    return AllSelectables().OfType<SelectableNet>().Cast<ISelectable>().FirstOrDefault(s => s.Reference == net.NetName);
                case PinDescriptor pin:
                    return AllSelectables().OfType<SelectablePin>().Cast<ISelectable>()
                        .FirstOrDefault(s => s.Reference == pin.Device.Reference + "." + pin.PinKey);
                case DeviceDescriptor device:
                    return AllSelectables().OfType<SelectableComponent>().Cast<ISelectable>().FirstOrDefault(s => s.Reference == device.Reference);
            }

            return null;
        }

        /// <summary>The centre of a component or pin, or of the bounds of a net's objects.</summary>
        public Vector2 GetCentrePoint(ISelectable selectable)
        {
            var bounds = new List<RectangleF>();
            foreach (var (_, layer, _) in GetEnabledLayers())
            {
                foreach (object drawObject in m_layerObjects[layer.Name].Objects.TryGetValue(selectable, out var objects) ? objects : new List<object>())
                {
                    switch (drawObject)
                    {
                        case ValueTuple<Component, Pin> componentPin:
                            return componentPin.Item1.GetBoardCoordCentreForPin(componentPin.Item2);
                        case Component component:
                            return component.BoardCoordCentre;
                        default:
                            bounds.Add(GetBounds(drawObject));
                            break;
                    }
                }
            }

            return bounds.Count == 0 ? Vector2.Zero : bounds.Aggregate(RectangleF.Union).Center;
        }

        /// <summary>What lies under the point on each enabled layer, for the tracking dialog.</summary>
        public IEnumerable<LayerTrackingInfo> FindObjectsAtPoint(Vector2 point, Units units)
        {
            var result = new List<LayerTrackingInfo>();
            foreach (var (_, layer, layerName) in GetEnabledLayers())
            {
                var info = new LayerTrackingInfo { LayerName = layerName };
                foreach (var entry in m_layerObjects[layerName].Objects)
                {
                    foreach (object drawObject in entry.Value)
                    {
                        if (!IsAt(drawObject, point))
                        {
                            continue;
                        }

                        info.Selectables.Add(entry.Key);
                        switch (entry.Key)
                        {
                            case SelectableComponent c: info.CompDesc = Describe(info, info.CompDesc, c.Reference); break;
                            case SelectablePin p: info.PinDesc = Describe(info, info.PinDesc, p.Reference); break;
                            case SelectableNet n: info.NetDesc = Describe(info, info.NetDesc, n.Reference); break;
                        }

                        if (drawObject is Shape shape && info.Diameter == "")
                        {
                            info.Diameter = units.GetRoundedString(Math.Min(shape.Bounds.Width, shape.Bounds.Height), 3) + units.GetAbbreviation();
                        }
                    }
                }

                if (info.Selectables.Count > 0)
                {
                    result.Add(info);
                }
            }

            return result;
        }

        /// <summary>The first name goes in its column; further ones are listed as overflow.</summary>
        private static string Describe(LayerTrackingInfo info, string current, string name)
        {
            if (current == "") return name;
            if (current != name) info.Overflow.Add(name);
            return current;
        }

        private IEnumerable<ISelectable> AllSelectables()
        {
            lock (m_layerObjects)
            {
                return m_layerObjects.Values.SelectMany(v => v.Objects.Keys).Distinct().ToList();
            }
        }

        private IEnumerable<(ISelectable, object)> GetObjects(SelectionType type)
        {
            foreach (var (_, layer, _) in GetEnabledLayers())
            {
                foreach (var entry in m_layerObjects[layer.Name].Objects)
                {
                    if (!IsOfType(entry.Key, type)) continue;
                    foreach (object drawObject in entry.Value)
                    {
                        yield return (entry.Key, drawObject);
                    }
                }
            }
        }

        private static bool IsOfType(ISelectable selectable, SelectionType type)
        {
            switch (type)
            {
                case SelectionType.Any: return true;
                case SelectionType.Components: return selectable is SelectableComponent;
                case SelectionType.Pins: return selectable is SelectablePin;
                case SelectionType.ComponentsOrPins: return selectable is SelectableComponent || selectable is SelectablePin;
                case SelectionType.Nets: return selectable is SelectableNet;
                case SelectionType.NetsOrPads: return selectable is SelectableNet || selectable is SelectablePin;
                default: return false;
            }
        }

        /// <summary>The pick distance in board units: a fixed number of pixels at the current zoom.</summary>
        private double GetPickDistance()
        {
            Vector2 a = m_renderer.GetMousePosition(new System.Drawing.Point(0, 0));
            Vector2 b = m_renderer.GetMousePosition(new System.Drawing.Point((int)PickDistancePixels, 0));
            return Vector2.Distance(a, b);
        }

        private Geometry GetGeometry(object drawObject)
        {
            switch (drawObject)
            {
                case ValueTuple<Component, Pin> componentPin: return m_renderer.GetPinGeometry(componentPin.Item1, componentPin.Item2);
                case Component component: return m_renderer.GetComponentGeometry(component);
                case Shape shape: return shape.BoardGeometry;
                default: return null;
            }
        }

        private double GetDistance(object drawObject, Vector2 point, out Vector2 objectPoint)
        {
            if (drawObject is Line line)
            {
                return Math.Max(0, point.GetLineSegmentDistance(line.Start, line.End, out objectPoint) - line.Width / 2);
            }

            Geometry geometry = GetGeometry(drawObject);
            objectPoint = point;
            if (geometry == null) return double.MaxValue;
            if (geometry.ContainsPoint(m_indexingCache, point)) return 0;
            return geometry.GetPointDistance(m_indexingCache, point, out objectPoint);
        }

        private bool IsAt(object drawObject, Vector2 point) => GetDistance(drawObject, point, out _) == 0;

        private RectangleF GetBounds(object drawObject)
        {
            switch (drawObject)
            {
                case ValueTuple<Component, Pin> componentPin:
                {
                    RectangleF outline = componentPin.Item2.Outline.Bounds;
                    Vector2 centre = componentPin.Item1.GetBoardCoordCentreForPin(componentPin.Item2);
                    return new RectangleF(centre.X - outline.Width / 2, centre.Y - outline.Height / 2, outline.Width, outline.Height);
                }
                case Component component:
                {
                    RectangleF outline = component.Outline?.Bounds ?? RectangleF.Empty;
                    return new RectangleF(component.Location.X + outline.X, component.Location.Y + outline.Y, outline.Width, outline.Height);
                }
                case Shape shape: return shape.Bounds;
                case Line line: return line.Bounds;
                default: return RectangleF.Empty;
            }
        }

        private static bool Contains(RawRectangleF rectangle, RectangleF bounds) =>
            bounds.Left >= rectangle.Left && bounds.Right <= rectangle.Right &&
            bounds.Top >= rectangle.Top && bounds.Bottom <= rectangle.Bottom;
    }
}
