/*
 * Builds a pad from caller-supplied geometries drawn around the origin. They are grouped, then
 * rotated and mirrored about the origin to form Geometry. A copy moved to the pad centre becomes
 * BoardGeometry, and its bounds replace the base Bounds.
 */
using System.Collections.Generic;
using System.Drawing;
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using RectangleF = SharpDX.RectangleF;
using SDXD2D = SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    class UserDefined : Shape
    {
        
        #region Constructors ----------------------------------------------------------------------

        public UserDefined (SDXD2D.Factory factory, StrokeStyleFactory strokeStyleFactory, Pad pad, List<SDXD2D.Geometry> geometries) 
                            : base(pad, pad.Centre, strokeStyleFactory)
        {
            using (var userDefinedGeometry = new SDXD2D.GeometryGroup(
                factory, SDXD2D.FillMode.Winding, geometries.ToArray()))
            {
                // The orientation is applied about the origin, since the supplied geometries are
                // in pad-local coordinates.
                Geometry = Transform(factory, userDefinedGeometry, pad.Orientation, Vector2.Zero);
            }

            m_boardGeometry = new SDXD2D.TransformedGeometry(factory, Geometry,
                                                     Matrix3x2.Translation(Centre));
            var bounds = m_boardGeometry.GetBounds();
            // Bounds come from the moved copy; for example, local bounds (-1,-1,2,2) at centre
            // (10,5) give (9,4,2,2).
            m_bounds = new RectangleF(bounds.Left, bounds.Top, bounds.Right - bounds.Left, bounds.Bottom - bounds.Top);
        }

        #endregion


        #region Override Properties ---------------------------------------------------------------
        
        public override SDXD2D.Geometry BoardGeometry => m_boardGeometry;

        public override RectangleF Bounds => m_bounds;
        #endregion

        #region Fields ----------------------------------------------------------------------------

        /// <summary>
        /// Released through Shape.Dispose, which disposes BoardGeometry.
        /// </summary>
        private SDXD2D.Geometry m_boardGeometry;
        private RectangleF m_bounds;
        #endregion
    }
}
