/*
 * Builds the geometry of a rectangular thermal whose spokes run straight out from the centre.
 * GetSpokeGeometry makes one thin rectangle per angle from GetGapAngles and rotates each about the
 * centre. A spoke near a diagonal is also shifted along the longer side by half the difference of
 * width and height. The spokes go into one winding group, and a rectangle ring of the same size
 * and line width is built through RectangleDonutFactory. The inherited ExcludeGeometry then
 * combines the spoke group with that ring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Odb.Features;
using SharpDX;
using SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    class RectangularThermalNormalFactory : RectangularThermalFactory
    {
        /// <summary>
        /// True only when height strictly exceeds width, so a square counts as not tall. Squares
        /// therefore take the horizontal-shift branch, where the shift works out to zero anyway.
        /// </summary>
        private bool m_isTall
        {
            get { return m_symbol.Size.Height > m_symbol.Size.Width; }
        }
        public RectangularThermalNormalFactory(Factory d2dFactory, RectangleThermalSymbol symbol,
            Vector2 centre) : base(d2dFactory, symbol, centre)
        { }

        public override Geometry GetGeometry()
        {
            Geometry geometry = null;

            Geometry excludeGeometry = GetRectangleDonutGeometry();
            var includeGeometry = GetSpokeGeometry(m_centre, m_symbol.SpokeGap);
            geometry = ExcludeGeometry(includeGeometry, excludeGeometry);

            return geometry;
        }

        private Geometry GetRectangleDonutGeometry()
        {
            var donutsymbol = new RectangleDonutSymbol(m_symbol.Size, m_symbol.LineWidth);
            var factory = new RectangleDonutFactory(m_d2dFactory, donutsymbol, m_centre);
            return factory.GetGeometry();
        }

        private GeometryGroup GetSpokeGeometry(Vector2 centre, float gap)
        {
            // The spoke length comes from the longer side and is doubled below, so a spoke reaches
            // past the ring in any direction. For example, a 40×20 symbol gives spokes 80 long.
            float tallLength = m_isTall ? m_symbol.Size.Height : m_symbol.Size.Width;

            // The rectangle starts at the centre, runs along +X and is centred across its height
            // on the centre line. Rotating it about the centre sweeps it out as a ray.
            RectangleF spokeRect = new RectangleF(centre.X, centre.Y - gap / 2.0f, tallLength * 2.0f, gap);
            RectangleGeometry spoke = new RectangleGeometry(m_d2dFactory, spokeRect);

            List<SharpDX.Direct2D1.Geometry> spokes = new List<SharpDX.Direct2D1.Geometry>();

            List<float> gapAngles = GetGapAngles();

            foreach (float angle in gapAngles)
            {
                TransformedGeometry spoke1 = GetRotatedSpoke(spoke, angle);

                spokes.Add(spoke1);
            }

            return new GeometryGroup(m_d2dFactory, FillMode.Winding, spokes.ToArray());
        }

        private TransformedGeometry GetRotatedSpoke(RectangleGeometry spoke, float rotationAngle)
        {
            // The rotation uses the full angle in radians about m_centre. The reduced angle on the
            // next line only feeds the corner and side tests.
            var rotationMatrix = Matrix3x2.Rotation(rotationAngle, m_centre);
            rotationAngle = rotationAngle % ((float)Math.PI * 2);

            // Spokes that are not near a diagonal keep this zero translation.
            var translationMatrix = Matrix3x2.Translation(0.0f, 0.0f);

            if (IsCornerAngle(rotationAngle))
            {
                translationMatrix = GetTranslationMatrix(rotationAngle);
            }

            // The rotation is applied first and the side shift after it, so the shift stays along
            // the symbol's axes rather than the spoke's.
            return new TransformedGeometry(m_d2dFactory, spoke, rotationMatrix * translationMatrix);
        }

        private bool IsCornerAngle(float rotationAngle)
        {
            // Dividing by 45° and taking mod 2 is true when the angle within each quarter turn
            // lies between about 22.5° and 90°. For example, 45° gives 1 and passes, while 0°
            // gives 0 and fails.
            return (rotationAngle / (Math.PI / 4)) % 2 > .5;
        }

        private Matrix3x2 GetTranslationMatrix(float rotationAngle)
        {
            // For example, a 40×20 symbol gives a shift of 10.
            float shift = Math.Abs(m_symbol.Size.Height - m_symbol.Size.Width) / 2.0f;

            if (!m_isTall)
            {
                return GetShortTranslationMatrix(rotationAngle, shift);
            }

            return GetTallTranslationMatrix(rotationAngle, shift);
        }

        private static Matrix3x2 GetTallTranslationMatrix(float rotationAngle, float shift)
        {
            // For a tall symbol, spokes in the first half turn move toward +Y and the rest toward
            // −Y.
            if (rotationAngle < Math.PI)
            {
                return Matrix3x2.Translation(0.0f, shift);
            }

            return Matrix3x2.Translation(0.0f, -shift);
        }

        private Matrix3x2 GetShortTranslationMatrix(float rotationAngle, float shift)
        {
            // For a wide symbol, spokes in the right half, below 90° or above 270°, move toward +X
            // and the rest toward −X.
            if (rotationAngle < (Math.PI / 2.0f) || rotationAngle > ((3.0f * Math.PI) / 2.0f))
            {
                return Matrix3x2.Translation(shift, 0.0f);
            }

            return Matrix3x2.Translation(-shift, 0.0f);
        }
    }
}
