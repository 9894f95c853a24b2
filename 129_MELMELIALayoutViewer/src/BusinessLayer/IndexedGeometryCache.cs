/*
 * Caches one IndexedGeometry per Geometry instance for the whole container. Each geometry is
 * simplified to line segments and indexed only once, and all cached entries are disposed with the
 * cache.
 */
using System;
using System.Collections.Generic;
using SharpDX.Direct2D1;
using Autofac;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.SingleInstance, LifetimeScope.All)]
    internal class IndexedGeometryCache : IDisposable
    {
        private readonly Dictionary<Geometry, IndexedGeometry> m_indexingCache =
            new Dictionary<Geometry, IndexedGeometry>();

        private bool m_isDisposed;

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposes every cached index before clearing the cache.
                foreach (IndexedGeometry g in m_indexingCache.Values) g.Dispose();
                m_indexingCache.Clear();
            }

            m_isDisposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        public IndexedGeometry GetIndexedGeometry(Geometry geometry)
        {
            // The lookup uses the dictionary's default equality for Geometry, which for a class
            // without overrides is its instance identity.
            if (!m_indexingCache.TryGetValue(geometry, out IndexedGeometry indexedGeometry))
            {
                indexedGeometry = new IndexedGeometry();
                geometry.Simplify(GeometrySimplificationOption.Lines, indexedGeometry);
                // Close builds the spatial index straight away, so later queries do not pay for
                // it.
                indexedGeometry.Close();

                // After disposal the result is still returned but not cached, so the caller then
                // owns and must dispose it.
                if (!m_isDisposed) m_indexingCache[geometry] = indexedGeometry; // geometries are not context sensitive
            }

            return indexedGeometry;
        }
    }
}
