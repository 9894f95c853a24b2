using SharpDX.Direct2D1;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Factory object use to produce Geometry objects.
    /// </summary>
    internal class GeometryFactory
    {
        private Factory m_d2dFactory;

        /// <summary>
        /// Intialize a new instance of the <see cref="GeometryFactory"/> class.
        /// </summary>
        /// <param name="factory">The Direct2D1 factory object.</param>
        public GeometryFactory(Factory factory)
        {
            m_d2dFactory = factory;
        }

        /// <summary>
        /// This method subtracts the area defined by one geometry from another on and returns the resulting geometry.
        /// </summary>
        /// <param name="exclusion">The Geometry that will be subtracted from the other Geometry.</param>
        /// <param name="target">The Geoemtry area that will be subtracted from.</param>
        /// <returns>A new Geoemtry that is the result of the Two geometrys being combined.</returns>
        public Geometry ExcludeGeometry(Geometry exclusion, Geometry target)
        {
            // Computes target minus exclusion as a new path. Both inputs are left unchanged, and
            // the caller owns the result.
            var geometry = new PathGeometry(m_d2dFactory);
            var sink = geometry.Open();
            target.Combine(exclusion, CombineMode.Exclude, sink);
            sink.Close();
            return geometry;
        }
    }
}
