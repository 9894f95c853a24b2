/*
 * Base for the drawable pad and surface shapes. It holds the Direct2D geometry built by a subclass
 * constructor, the feature and centre it came from, stroke and fill settings, and the highlight
 * flag. Subclasses build a geometry, often passing it through Transform to apply the pad's
 * rotation and mirroring, then assign it to Geometry, which recomputes Bounds. Dispose releases
 * both Geometry and BoardGeometry.
 */
using System.Drawing;
using SharpDX;
using MELMELIA.LayoutViewer.BusinessLayer;
using MELMELIA.Odb.Features;
using Color = System.Drawing.Color;
using Matrix3x2 = SharpDX.Matrix3x2;
using PointF = System.Drawing.PointF;
using RectangleF = SharpDX.RectangleF;
using SDXD2D = SharpDX.Direct2D1;
using SDXDW = SharpDX.DirectWrite;
using SDXM  = SharpDX.Mathematics.Interop;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal abstract class Shape : System.IDisposable, IShape, IFadable, IHighlightable
    {
        
        #region Fields ----------------------------------------------------------------------------

        private bool m_disposed = false;
        private SDXD2D.Geometry m_geometry;



        #endregion


        #region Properties ------------------------------------------------------------------------
        
        /// <summary>
        /// Left as the zero vector when the feature-only constructor is used, as Surface does.
        /// </summary>
        public Vector2 Centre { get; }

        public Feature Feature { get; }

        /// <summary>
        /// Kept in step with Geometry by its setter; virtual so a subclass can report the bounds of
        /// a different geometry.
        /// </summary>
        public virtual RectangleF Bounds { get; private set; }

        public float Width { get; set; }

        public StrokeStyleFactory StrokeStyleFactory { get; set; }

        public SDXD2D.StrokeStyle StrokeStyle { get; set; }

        public bool IsHighlighted { get; set; }

        public SDXD2D.Geometry Geometry
        {
            get
            {
                return m_geometry;
            }
            set
            {
                m_geometry = value;
                // A zero stroke width gives the bounds of the geometry itself. Left, top, right
                // and bottom are turned into x, y, width and height, so (1, 2, 4, 6) becomes (1,
                // 2, 3, 4).
                SDXM.RawRectangleF rect = m_geometry.GetWidenedBounds(0);
                Bounds = new RectangleF(rect.Left, rect.Top, rect.Right - rect.Left, rect.Bottom - rect.Top);
            }
        }

        /// <summary>
        /// Geometry in board coordinates; here it is the same object as Geometry, and subclasses
        /// override it where the two differ.
        /// </summary>
        public virtual SDXD2D.Geometry BoardGeometry => Geometry;

        public bool Fill { get; set; } = true;

        public Color Colour { get; set; } = Color.Empty;

        #endregion

        #region Constructors ----------------------------------------------------------------------

        protected Shape (Feature feature)
        {
            Feature = feature;
        }

        protected Shape(PointF centre)
        {
            Centre = new Vector2(centre.X, centre.Y);
        }
            
        protected Shape(Feature feature, PointF centre, StrokeStyleFactory strokeFactory)
        {
            Feature = feature;
            Centre = new Vector2(centre.X, centre.Y);
            StrokeStyleFactory = strokeFactory;
        }

        #endregion


        #region Public Static Methods -------------------------------------------------------------

        public static SDXD2D.Geometry Transform(SDXD2D.Factory factory, SDXD2D.Geometry geometry, Orientation orientation, Vector2 centre)
        {
            // Rotation is negated, so a rotation of 90 degrees is applied as -π/2 radians about
            // centre.
            var rotationAngle = MathUtil.DegreesToRadians(-orientation.Rotation);
            var rotation = Matrix3x2.Rotation(rotationAngle, centre);
            var reflection = Matrix3x2.Scaling(orientation.IsMirrored ? -1 : 1, 1, centre);
            // With SharpDX's row-vector matrices the left operand acts first, so points are
            // rotated about centre and then mirrored in x about the vertical line through centre.
            var totalTransform = rotation * reflection;
            return new SDXD2D.TransformedGeometry(factory, geometry, totalTransform);
        }

        #endregion


        #region IDisposable Methods ---------------------------------------------------------------

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // The flag makes repeated calls do nothing. BoardGeometry is released as well, so
            // overrides that hold their own geometry free it.
            if (!m_disposed && disposing)
            {
                Geometry.Dispose();
                BoardGeometry.Dispose();
                m_disposed = true;
            }
        }
        #endregion
    }
}
