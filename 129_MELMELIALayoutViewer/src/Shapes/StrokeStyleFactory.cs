/*
 * Owns a single round-capped Direct2D stroke style, created at construction. It maps a line's
 * symbol to the stroke style and width to draw it with, and disposing releases that stroke style.
 */
using System;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    class StrokeStyleFactory : IDisposable
    {
        
        #region Fields ----------------------------------------------------------------------------

        private bool m_disposed = false;

        #endregion


        #region Constructors ----------------------------------------------------------------------

        public StrokeStyleFactory(SDXD2D.Factory factory)
        {
            RoundEnds = new SDXD2D.StrokeStyle(factory,
                new SDXD2D.StrokeStyleProperties
                {
                    StartCap = SDXD2D.CapStyle.Round,
                    EndCap = SDXD2D.CapStyle.Round
                });
        }

        #endregion


        #region Properties ------------------------------------------------------------------------

        public SDXD2D.StrokeStyle RoundEnds { get; }

        #endregion

        #region Public Methods --------------------------------------------------------------------

        public (SDXD2D.StrokeStyle, float) GetLineStyle(ISymbol symbol)
        {
            // Ellipse symbols get round caps and their x diameter as width, and rectangles get a
            // null style and their width. Anything else, null included, gets (null, 0), since type
            // patterns never match null.
            switch (symbol)
            {
                case EllipseSymbol _:
                    return (RoundEnds, (symbol as EllipseSymbol).DiameterX);
                case RectangleSymbol _:
                    return (null, (symbol as RectangleSymbol).Width);
                default:
                    return (null, 0);
            }
        }


        #endregion


        #region IDisposable Methods ---------------------------------------------------------------

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Repeated calls are no-ops. RoundEnds is disposed here, so styles handed out by
            // GetLineStyle must not be used afterwards.
            if (!m_disposed && disposing)
            {
                RoundEnds.Dispose();
                m_disposed = true;
            }
        }
        #endregion
    }
}
