using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using Autofac;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    /// <summary>Implemented by LayerCollection.</summary>
    internal interface ILayerCollection : IEnumerable<KeyValuePair<string, ILayer>>
    {
        IEnumerable<IGeometryLayer> GeometryLayers { get; }
        List<string> Keys { get; }
        bool ContainsKey(string key);
        ILayer this[string key] { get; set; }
        IGeometryLayer TryGetGeometryLayer(string name);
        void AddLayer(string key, ILayer layer);
        void RemoveLayer(string key);
        IEnumerable<IGeometryLayer> EnabledGeometryLayers { get; }
        IEnumerable<ImageLayer> EnabledImageLayers { get; }
        Dictionary<string, IGeometryLayer> ComponentLayerDictionary { get; }
    }
}
