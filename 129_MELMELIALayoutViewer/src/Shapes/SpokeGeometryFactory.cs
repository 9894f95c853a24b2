/*
 * Builds the spokes of a thermal as a Direct2D geometry group. One thin rectangle reaching out
 * from the centre is copied once per spoke, and each copy is rotated about the centre by the gap
 * angle plus an equal share of a full turn. Angles can optionally snap to multiples of 45 degrees.
 * On a non-square target, spokes pointing toward corners are shifted along an axis by half the
 * difference of its sides. All settings are fixed in the constructor.
 */
using System.Collections.Generic;
using SharpDX;
using MELMELIA.Odb.Features;
using SDXD2D = SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    class SpokeGeometryFactory
    {
        
        #region Fields ----------------------------------------------------------------------------

        private SDXD2D.Factory m_d2dFactory;

        private int m_numSpokes;
        private float m_angle;
        private Size2F m_targetRectangle;
        private float m_gapWidth;
        private Vector2 m_centre;
        private bool m_snapTo45degrees;

        #endregion

        #region Private Properties ----------------------------------------------------------------

        /// <summary>
        /// Height and width that differ by less than float.Epsilon count as square, which in effect
        /// means exact equality.
        /// </summary>
        private bool m_isTall => m_targetRectangle.Height > m_targetRectangle.Width;
        private bool m_isSquare => System.Math.Abs(m_targetRectangle.Height - m_targetRectangle.Width) < float.Epsilon;

        #endregion

        #region Constructors ----------------------------------------------------------------------

        public SpokeGeometryFactory(SDXD2D.Factory d2dFactory, int numberOfSpokes, float spokeAngle, float gapWidth,
                                    Size2F targetRectangle, Vector2 centre, bool snapTo45degrees)
        {
            m_d2dFactory = d2dFactory;
            m_numSpokes = numberOfSpokes;
            m_angle = spokeAngle;
            m_gapWidth = gapWidth;
            m_targetRectangle = targetRectangle;
            m_centre = centre;
            m_snapTo45degrees = snapTo45degrees;
        }

        #endregion


        #region Public Methods --------------------------------------------------------------------

        public SDXD2D.Geometry GetGeometry()
        {
            // The longer side sets the spoke length, which is twice that side, so every spoke runs
            // past the target's edge.
            float size = m_isTall
                             ? m_targetRectangle.Height
                             : m_targetRectangle.Width;

            // The rectangle starts at the centre and points along +x, centred vertically on it,
            // with the gap width as its thickness.
            var spokeRectangle = new RectangleF(
                m_centre.X,
                m_centre.Y - m_gapWidth / 2,
                size * 2,
                m_gapWidth);

            var spoke = new SDXD2D.RectangleGeometry(m_d2dFactory, spokeRectangle);

            float gapRotation = MathUtil.DegreesToRadians(m_angle);
            // Each spoke gets an equal share of a full turn; for example, 4 spokes give π/2. With
            // zero spokes the loop below does not run and the group is empty.
            float spokeAngle = (float) (System.Math.PI * 2 / m_numSpokes);

            var spokeList = new List<SDXD2D.Geometry>();
            for (int spokeNum = 0; spokeNum < m_numSpokes; spokeNum++)
            {
                var rotatedSpoke = GetRotatedSpoke(spoke, gapRotation, spokeAngle, spokeNum);
                spokeList.Add(rotatedSpoke);
            }
            return new SDXD2D.GeometryGroup(m_d2dFactory, SDXD2D.FillMode.Winding, spokeList.ToArray());
        }

        private SDXD2D.TransformedGeometry GetRotatedSpoke(SDXD2D.RectangleGeometry spoke, float gapRotation, float spokeAngle,
                                                           int spokeNum)
        {
            var rotationAngle = gapRotation + spokeNum * spokeAngle;
            if (m_snapTo45degrees)
            {
                // Rounds to the nearest multiple of π/4. For example, 50 degrees (0.873 rad) is
                // 1.11 quarter-π units, which rounds to 1 and gives 45 degrees.
                rotationAngle = (float)(System.Math.Round(rotationAngle / (System.Math.PI / 4)) * System.Math.PI / 4);
            }
            
            Matrix3x2 spokeRotation = Matrix3x2.Rotation(rotationAngle, m_centre);
            // The angle is reduced to one turn only after the rotation matrix is built; the
            // reduced value drives the corner test and the direction of any shift.
            rotationAngle = rotationAngle % ((float)System.Math.PI * 2);
            Matrix3x2 translation = Matrix3x2.Translation(0, 0);
            // The angle in units of 45 degrees, modulo 2. A ratio between 0.5 and 1.5 means more than
            // 22.5 degrees from any multiple of 90 degrees, which counts as pointing toward a corner.
            double rotationRatio = rotationAngle / (System.Math.PI / 4) % 2;
            bool nearCorner = rotationRatio > 0.5 && rotationRatio < 1.5;

            if (nearCorner)
            {
                translation = GetTranslationMatrix(rotationAngle);
            }
            // The spoke is rotated first and then translated, so the shift runs along the board
            // axes, not along the spoke.
            return new SDXD2D.TransformedGeometry(m_d2dFactory, spoke, spokeRotation * translation);

        }
       
        private Matrix3x2 GetTranslationMatrix(float rotationAngle)
        {
            if (m_isSquare)
            {
                return Matrix3x2.Identity;
            }

            // Half the difference of the sides; for example, a 10 by 6 target shifts by 2.
            float shift = System.Math.Abs(m_targetRectangle.Height - m_targetRectangle.Width) / 2;
            
            if (!m_isTall)
            {
                return GetShortTranslationMatrix(rotationAngle, shift);
            }

            return GetTallTranslationMatrix(rotationAngle, shift);
        }

        private static Matrix3x2 GetTallTranslationMatrix(float rotationAngle, float shift)
        {
            // For a tall target, angles below π move the spoke toward +y and the rest toward -y.
            if (rotationAngle < System.Math.PI)
            {
                return Matrix3x2.Translation(0, shift);
            }

            return Matrix3x2.Translation(0, -shift);
        }

        private Matrix3x2 GetShortTranslationMatrix(float rotationAngle, float shift)
        {
            // For a wide target, angles in the right half of the turn move the spoke toward +x and
            // the others toward -x.
            if (rotationAngle < System.Math.PI / 2 || rotationAngle > 3 * System.Math.PI / 2)
            {
                return Matrix3x2.Translation(shift, 0);
            }

            return Matrix3x2.Translation(-shift, 0);
        }
        #endregion
    }
}
