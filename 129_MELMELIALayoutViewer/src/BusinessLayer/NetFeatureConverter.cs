/*
 * Collects the geometry to highlight for a selection of nets or pins in the layout viewer.
 * GetNetFeaturesAsync matches the requested nets by name against the nets read from the ODB data.
 * It then scans every signal, power-ground and mixed layer in parallel, and each task pulls the
 * nets' shapes and lines from that layer's geometry and reports whether the layer should be
 * selected. The per-layer results are merged in layer order, and nets flagged as created are
 * resolved afterwards through their connected pins. GetPinFeatures finds pads on the outermost
 * layers between the component layers, reading each layer through LayerReader before taking pad
 * geometry from the GeometrySelector pad cache.
 */
using Autofac;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.NetClasses;
using MELMELIA.Odb;
using MELMELIA.Odb.Features;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.Scoped, LifetimeScope.InstancePerLifetimeScope)]
    internal class NetFeatureConverter
    {
        private readonly OdbReader m_odbReader;
        private readonly GeometrySelector m_geometrySelector;
        private readonly ILayerCollection m_layers;
        private readonly LayerReader m_layerReader;
        /// <summary>
        /// Checked once per net inside each layer task; when it is set, that task stops and reports
        /// nothing for its layer.
        /// </summary>
        private readonly CancellationToken m_cancelToken;

        public NetFeatureConverter(OdbReader odbReader, GeometrySelector geometrySelector, ILayerCollection layers, LayerReader layerReader, CancellationToken cancelToken)
        {
            m_odbReader = odbReader;
            m_geometrySelector = geometrySelector;
            m_layers = layers;
            m_layerReader = layerReader;
            m_cancelToken = cancelToken;
        }

        public async Task<(IEnumerable<Shape>, IEnumerable<Line>, IEnumerable<string>, IEnumerable<SelectableNet>)> GetNetFeaturesAsync(IEnumerable<NCNet> nets)
        {
            var odbNetsList = await m_odbReader.GetNetsAsync();

            var netList = nets.ToList();
            // Only ODB nets whose name equals a requested net's name are kept; requested nets with
            // no name match get no per-layer features, though created ones are still handled later
            // through their pins.
            var odbNets = odbNetsList.Where(n => netList.Any(x => x.Name == n.Name)).ToList();

            var selectedNets = odbNets.Select(n => new SelectableNet(n));
            var selectedLayers = new List<string>();
            var shapesToDisplay = new List<Shape>();
            var linesToDisplay = new List<Line>();

            IEnumerable<Layer> signalLayers = this.GetSignalLayers();

            // One thread-pool task per layer; the full layer sequence is passed so each task can
            // tell whether its layer is the first or last one.
            var tasks = signalLayers.Select(ly => Task.Run(() => this.GetNetFeaturesForLayerAsync(ly, odbNets, signalLayers))).ToArray();

            try
            {
                await Task.WhenAll(tasks);

                // The tasks were created from the same sequence, so the running index pairs each
                // result with the layer it came from.
                int taskIndex = 0;
                foreach (Layer layer in signalLayers)
                {
                    (var shapes, var lines, var addLayer) = tasks[taskIndex++].Result;
                    if (addLayer)
                    {
                        selectedLayers.Add(layer.Name);
                    }
                    shapesToDisplay.AddRange(shapes);
                    linesToDisplay.AddRange(lines);
                }
            }
            catch (AggregateException ex)
            {
                ex.Handle(ex2 =>
                {
                    throw ex2;
                });
            }
            
            // Created nets are appended after the per-layer results, adding their pad layer names
            // and pad shapes to the same lists.
            await this.GetCreatedNetFeatures(netList, selectedLayers, shapesToDisplay, signalLayers);

            return (shapesToDisplay, linesToDisplay, selectedLayers, selectedNets);
        }

        /// <summary>
        /// Returns the names of every pad layer searched, whether or not it held a matching pad,
        /// together with all pad shapes found for the pins.
        /// </summary>
        public async Task<(IEnumerable<String>, List<Shape>)> GetPinFeatures(IEnumerable<NCPin> pins, DFTView view = DFTView.All)
        {
            IEnumerable<string> deviceReferences = pins.Select(d => d.Component.Reference).Distinct();

            IEnumerable<Layer> layers = this.GetOdbSignalLayers();

            List<Layer> padLayers = await this.GetPadLayersAsync(view, layers);
            List<Shape> shapes = this.GetPadShapes(padLayers, pins);
            IEnumerable<string> layersAsStrings = padLayers.Select(s => s.Name);

            return (layersAsStrings, shapes);
        }

        private List<Shape> GetPadShapes(List<Layer> padLayers, IEnumerable<NCPin> pins)
        {
            // Pad cache entries are matched on a reference built from the component key, a dot and
            // the pin number; for example, key U1 and pin 3 give U1.3.
            var pinRefs = pins.Select(p => p.Component.Key + "." + p.PinNum);

            var shapes = new List<Shape>();

            foreach(var padLayer in padLayers)
            { 
                if (m_geometrySelector.PadCache.TryGetValue(padLayer, out var dict))
                {
                    // Cache entries that share a reference are merged, and their nested shape
                    // collections are flattened into one sequence per reference.
                    var refToShapes = dict.GroupBy(k => k.Key.Reference)
                       .ToDictionary(p => p.Key, p => p.SelectMany(k => k.Value).SelectMany(s => s));

                    // Pins with no cached pad on this layer are skipped.
                    var acceptedShapes = pinRefs.Where(y => refToShapes.ContainsKey(y)).Select(x => refToShapes[x]).SelectMany(s => s);
                    shapes.AddRange(acceptedShapes);
                }
            }

            return shapes;
        }

        private async Task<List<Layer>> GetPadLayersAsync(DFTView view, IEnumerable<Layer> odbSignalLayers)
        {
            List<Layer> padLayers = new List<Layer>();

            // Each set flag adds one layer: Top takes the first layer of the sequence and Bottom
            // takes the last.
            if ((view & DFTView.Top) != 0)
            {
                await AddLayers(odbSignalLayers.FirstOrDefault());
            }

            if ((view & DFTView.Bottom) != 0)
            {
                await AddLayers(odbSignalLayers.LastOrDefault());
            }

            return padLayers;

            // Reads the layer before listing it; a null layer, which comes from an empty sequence,
            // adds nothing.
            async Task AddLayers(Layer layer)
            {
                if (layer != null)
                {
                    await m_layerReader.ReadLayerAsync(layer.Name);
                    padLayers.Add(layer);
                }
            }
        }

        private IEnumerable<Layer> GetOdbSignalLayers()
        {
            // Start and end default to the lowest and highest layer order, so without component
            // layers only layers strictly inside that range qualify.
            var sortedLayers = this.m_layers.OrderBy(l => l.Value.Order);
            int start = sortedLayers.First().Value.Order;
            int end = sortedLayers.Last().Value.Order;

            // get comp layer order
            CheckLayer("comp_+_top", ref start);
            // Example: with orders 1 to 10, comp_+_top at 2 and comp_+_bot at 9, only layers with
            // orders 3 to 8 pass the filter below.
            CheckLayer("comp_+_bot", ref end);

            // find all signal layers between the comp layers
            var validSignalLayers = this.m_layers
                .Where(l => l.Value.Order > start && l.Value.Order < end)
                .Select(l => l.Key);

            // The result keeps the ODB signal-layer order, filtered to names in the range.
            IEnumerable<Layer> odbSignalLayers = this.GetSignalLayers()
                .Where(l => validSignalLayers.Contains(l.Name));

            return odbSignalLayers;

            void CheckLayer(string layerName, ref int order)
            {
                var layer = this.m_layers.FirstOrDefault(l => l.Key == layerName);
                // A missing key yields the default pair, so the bound is left unchanged.
                if (!layer.Equals(default(KeyValuePair<string, ILayer>)))
                {
                    order = layer.Value.Order;
                }
            }
        }

        private IEnumerable<Layer> GetSignalLayers() => m_odbReader.OdbLayers
            .Where(ly => ly.Type == LayerType.Signal || ly.Type == LayerType.Power_Ground || ly.Type == LayerType.Mixed);

        private async Task<(IEnumerable<Shape>, IEnumerable<Line>, bool)> GetNetFeaturesForLayerAsync(Layer layer, IEnumerable<MELMELIA.Odb.Eda.Net> nets, IEnumerable<Layer> layers)
        {
            var shapesToDisplay = new List<Shape>();
            var linesToDisplay = new List<Line>();

            var selectLayer = false;

            foreach (var net in nets)
            {
                // On cancellation all partial results are discarded, so the layer contributes
                // nothing instead of a half-filled set.
                if (m_cancelToken.IsCancellationRequested)
                {
                    shapesToDisplay.Clear();
                    linesToDisplay.Clear();
                    selectLayer = false;

                    break;
                }

                var netFeatures = (await layer.GetFeaturesForNetAsync(net)).ToList();
                if (netFeatures.Any())
                {
                    // The layer is read only once it has features for a net, and before its
                    // geometry layer is looked up.
                    await m_layerReader.ReadLayerAsync(layer.Name);

                    var geometryLayer = m_layers.TryGetGeometryLayer(layer.Name);
                    if (geometryLayer != null)
                    {
                        // Features are split by type: ODB line features map to displayed lines and
                        // every other feature maps to shapes, each found in the geometry layer
                        // with Contains on its feature.
                        var shapeFeatures = netFeatures.Where(f => !(f.Feature is Odb.Features.Line)).Select(f => f.Feature);
                        var geoShapes = geometryLayer.Shapes.Where(s => shapeFeatures.Contains(s.Feature));
                        shapesToDisplay.AddRange(geoShapes);

                        var lineFeatures = netFeatures.Where(f => f.Feature is Odb.Features.Line).Select(f => f.Feature);
                        var geoLines = geometryLayer.Lines.Where(line => lineFeatures.Contains(line.Feature));
                        linesToDisplay.AddRange(geoLines);

                        // An outer layer is selected for any net with features here. An inner
                        // layer is selected only if a net has at least one feature that is neither
                        // via nor plane, but shapes and lines are kept in either case.
                        var isComponentLayer = (layer == layers.First()) || (layer == layers.Last());
                        if (!isComponentLayer)
                        {
                            if (netFeatures.All(f => f.Type == Odb.Eda.SubnetType.Via || f.Type == Odb.Eda.SubnetType.Plane))
                            {
                                continue;
                            }
                        }
                        selectLayer = true;
                    }
                }
            }
            return (shapesToDisplay, linesToDisplay, selectLayer);
        }

        private async Task GetCreatedNetFeatures(IEnumerable<NCNet> nets, List<string> selectedLayers, List<Shape> shapesToDisplay, IEnumerable<Layer> signalLayers)
        {
            // Created nets are resolved through all their connected pins with GetPinFeatures,
            // using its default view.
            var createdNets = nets.Where(n => n.IsCreatedNet);
            if (!createdNets.Any())
            {
                return;
            }

            var createdNetPins = createdNets.SelectMany(n => n.AllConnectedPins);
            (var layerNames, var shapes) = await GetPinFeatures(createdNetPins);

            selectedLayers.AddRange(layerNames);
            shapesToDisplay.AddRange(shapes);
        }
    }
}
