/*
 * Loads a single layer from the ODB reader into the shared layer collection, one load at a time. A
 * request is skipped when cancellation is pending, the layer is already loaded as something other
 * than an EmptyLayer, or the reader has no such layer. Image layers are built while the renderer
 * is paused, because they use its render target. Geometry layers are registered with the geometry
 * selector. The result is stored only when every step completes; otherwise it is disposed, and
 * parse errors go to the progress reporter.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using MELMELIA.Odb;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    class LayerReader
    {
        readonly ILayerCollection m_layers;

        readonly CancellationToken m_cancellationToken;
        readonly OdbReader m_odbReader;
        readonly IRenderer m_renderer;
        readonly GeometrySelector m_geometrySelector;
        readonly IProgressReporter m_progressReporter;
        readonly Progress<ProgressReport> m_progress;
        /// <summary>
        /// Single-slot semaphore: concurrent ReadLayerAsync calls queue here, so the check for an
        /// existing layer and the store stay consistent.
        /// </summary>
        readonly SemaphoreSlim m_readLock = new SemaphoreSlim(1, 1);

        public LayerReader(
            CancellationToken cancellationToken,
            ILayerCollection layers,
            OdbReader odbReader,
            GeometrySelector geometrySelector,
            IRenderer renderer,
            IProgressReporter progressReporter,
            Progress<ProgressReport> progress)
        {
            m_cancellationToken = cancellationToken;
            m_layers = layers;
            m_odbReader = odbReader;
            m_renderer = renderer;
            m_geometrySelector = geometrySelector;
            m_progressReporter = progressReporter;
            m_progress = progress;
        }

        public async Task ReadLayerAsync(string layerName)
        {
            await m_readLock.WaitAsync();

            LayerBase layer = null;
            var saved = false;
            try
            {
                if (m_cancellationToken.IsCancellationRequested)
                {
                    return;
                }

                // An EmptyLayer entry counts as not loaded, so it gets replaced by the real layer.
                if (m_layers.ContainsKey(layerName) && !(m_layers[layerName] is EmptyLayer))
                {
                    return;
                }

                var odbLayer = m_odbReader.OdbLayers[layerName];
                if (odbLayer is null)
                {
                    return;
                }

                if (odbLayer.IsImageLayer)
                {
                    // Painting is cancelled and paused before the image layer is created against
                    // the render target; the finally block resumes the renderer even on exceptions
                    // or an early return on cancellation.
                    await m_renderer.CancelPaintAsync();
                    try
                    {
                        await m_renderer.PauseAsync();

                        layer = await m_odbReader.GetImageLayerAsync(odbLayer, m_progress, m_renderer.RenderTarget);
                        if (m_cancellationToken.IsCancellationRequested)
                        {
                            return;
                        }
                    }
                    finally
                    {
                        m_renderer.Continue();
                    }

                }
                else
                {
                    layer = await m_odbReader.GetGeometryLayerAsync(odbLayer, m_progress);
                    if (m_cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // Runs only for geometry layers, after the cancellation check, so a cancelled
                    // load never reaches the selector.
                    await m_geometrySelector.InitialiseLayerAsync(odbLayer, layer as GeometryLayer);
                }

                m_layers[layerName] = layer;
                // Set only after the collection owns the layer; the finally block relies on it to
                // decide whether to dispose.
                saved = true;
            }
            catch (Common.ParseException ex)
            {
                m_progressReporter.UpdateProgressMessage(ex.MessageWithLocation);
            }
            finally
            {
                // Releases the lock on every path. A layer created but not stored, for example one
                // that was cancelled after loading or that failed in InitialiseLayerAsync, is
                // disposed here.
                m_readLock.Release();
                if (!saved)
                {
                    layer?.Dispose();
                }
            }
        }
    }
}
