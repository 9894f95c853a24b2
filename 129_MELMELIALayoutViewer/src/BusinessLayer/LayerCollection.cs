/*
 * Stores every layer under a case-insensitive name in a concurrent dictionary. It hands out
 * ordered, filtered views of geometry, image and enabled layers. Each added layer gets the next
 * value of a running order counter, and every view sorts by that order. The indexer's setter only
 * replaces EmptyLayer placeholders, and the replacement keeps the placeholder's order.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using Autofac;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.All)]
    internal class ViewerLayerCollection : ILayerCollection
    {
        private readonly ConcurrentDictionary<string, ILayer> m_layerDictionary;

        /// <summary>
        /// Recomputed on every enumeration and sorted by Order, so it reflects current contents
        /// rather than a snapshot.
        /// </summary>
        public IEnumerable<IGeometryLayer> GeometryLayers =>
                from l in m_layerDictionary.Values.OfType<IGeometryLayer>()
                orderby l.Order
                select l;

        public IEnumerable<ImageLayer> ImageLayers =>
                from l in m_layerDictionary.Values.OfType<ImageLayer>()
                orderby l.Order
                select l;

        public ViewerLayerCollection()
        {
            // Keys ignore case under invariant culture, so "Top" and "top" refer to the same
            // layer.
            m_layerDictionary = new ConcurrentDictionary<string, ILayer>(
                    System.StringComparer.InvariantCultureIgnoreCase);
        }

        public List<string> Keys => m_layerDictionary.Keys.ToList();

        public bool ContainsKey(string key)
        {
            return m_layerDictionary.ContainsKey(key);
        }

        public ILayer this[string key]
        {
            get
            {
                // A missing key returns null rather than throwing.
                m_layerDictionary.TryGetValue(key, out ILayer layer);
                return layer;
            }
            set
            {
                Guard.AgainstNull(value, nameof(value));

                // A missing key throws KeyNotFoundException. When an existing layer is not an
                // EmptyLayer, the assignment is silently ignored.
                ILayer existingLayer = m_layerDictionary[key];
                if (existingLayer is EmptyLayer)
                {
                    value.Order = existingLayer.Order;
                    m_layerDictionary[key] = value;
                }
            }
        }

        /// <summary>
        /// A missing name throws KeyNotFoundException. A layer that exists but is not a geometry
        /// layer gives null.
        /// </summary>
        public IGeometryLayer TryGetGeometryLayer(string name) => m_layerDictionary[name] as IGeometryLayer;

        public void AddLayer(string key, ILayer layer)
        {
            Guard.AgainstNull(layer, nameof(layer));

            // Re-adding an existing key replaces the layer, which then gets a new, higher order.
            m_layerDictionary[key] = layer;
            layer.Order = m_layerOrder++;
        }

        public void RemoveLayer(string key)
        {
            m_layerDictionary.TryRemove(key, out _);
        }

        public IEnumerable<IGeometryLayer> EnabledGeometryLayers => from l in GeometryLayers where l.Enabled select l;

        /// <summary>
        /// Includes only image layers whose bitmap has been decoded.
        /// </summary>
        public IEnumerable<ImageLayer> EnabledImageLayers => from v in ImageLayers
                                                             where v.Bitmap != null && v.Enabled
                                                             select v;

        /// <summary>
        /// Each key is tested with ordinary case-sensitive ==, so only these exact spellings match,
        /// even though dictionary lookups ignore case.
        /// </summary>
        public Dictionary<string, IGeometryLayer> ComponentLayerDictionary =>
                (from l in m_layerDictionary
                 where l.Key == "comp_+_top" || l.Key == "comp_+_bot"
                 orderby l.Value.Order
                 select l).ToDictionary(k => k.Key, v => v.Value as IGeometryLayer);

        /// <summary>
        /// Starts at 0 and increases by one per AddLayer call. It is never reused, even after a
        /// layer is removed.
        /// </summary>
        private int m_layerOrder;

        public IEnumerator<KeyValuePair<string, ILayer>> GetEnumerator()
        {
            return m_layerDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_layerDictionary.GetEnumerator();
        }
    }
}
