/*
 * Chooses the service object for a mouse mode: each supported MouseMode has its own factory
 * delegate, and GetModeService calls the matching one with the GeometrySelector it was given. The
 * Lifetime attribute ties this factory to the layout's matching lifetime scope.
 */
using Autofac.Features.Indexed;
using System;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    [Lifetime(Lifetime.MatchingLifetimeScope, LifetimeScope.Layout)]
    internal class ModeServiceFactory
    {
        /// <summary>
        /// Autofac delegate factories: calling one resolves the mode service and passes the
        /// selector as its GeometrySelector constructor argument.
        /// </summary>
        private readonly Func<GeometrySelector, PanModeService> m_panModeFactory;
        private readonly Func<GeometrySelector, ZoomModeService> m_zoomModeFactory;
        private readonly Func<GeometrySelector, SelectModeService> m_selectModeFactory;
        private readonly Func<GeometrySelector, TrackingModeService> m_trackingModeFactory;
        private readonly Func<GeometrySelector, MeasureModeService> m_measureModeFactory;

        public ModeServiceFactory(
            Func<GeometrySelector, PanModeService> panModeFactory,
            Func<GeometrySelector, ZoomModeService> zoomModeFactory,
            Func<GeometrySelector, SelectModeService> selectModeFactory,
            Func<GeometrySelector, TrackingModeService> trackingModeFactory,
            Func<GeometrySelector, MeasureModeService> measureModeFactory)
        {
            m_panModeFactory = panModeFactory;
            m_zoomModeFactory = zoomModeFactory;
            m_selectModeFactory = selectModeFactory;
            m_trackingModeFactory = trackingModeFactory;
            m_measureModeFactory = measureModeFactory;
        }

        /// <summary>
        /// A new mode is requested with the selector to use, so the same factory can build services
        /// for different selectors.
        /// </summary>
        public ModeServiceBase GetModeService(MouseMode mode, GeometrySelector geometrySelector)
        {
            switch (mode)
            {
                case MouseMode.Pan:
                    return m_panModeFactory(geometrySelector);

                case MouseMode.Zoom:
                    return m_zoomModeFactory(geometrySelector);

                case MouseMode.Select:
                    return m_selectModeFactory(geometrySelector);

                case MouseMode.Tracking:
                    return m_trackingModeFactory(geometrySelector);

                case MouseMode.Measure:
                    return m_measureModeFactory(geometrySelector);

                // Any MouseMode value not listed above, such as an undefined value cast from an
                // integer, throws instead of returning null.
                default:
                    throw new ArgumentException("Unrecognised mouse mode");
            }
        }
    }
}
