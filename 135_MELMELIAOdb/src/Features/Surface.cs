/*
 * Represents a filled surface feature: a polarity and a list of polygons that Add fills and
 * enumeration reads back in insertion order.
 */
using System.Collections.Generic;

namespace MELMELIA.Odb.Features
{
    public class Surface : Feature, IEnumerable<Polygon>
    {
        /// <summary>
        /// A single shared positive surface with no polygons, hiding the inherited Empty.
        /// </summary>
        public new static Surface Empty { get; } = new Surface(Polarity.Positive);

        public override string Name => "Surface";
        public Polarity Polarity { get; }

        private readonly List<Polygon> m_polygons = new List<Polygon>(1);

        /// <summary>
        /// Surfaces carry no symbol or orientation, so the base gets Symbols.Null and
        /// Orientation.None.
        /// </summary>
        public Surface(Polarity polarity) : base(Symbols.Null, Orientation.None)
        {
            Polarity = polarity;
        }

        public void Add(Polygon polygon)
            => m_polygons.Add(polygon);

        public IEnumerator<Polygon> GetEnumerator()
            => m_polygons.GetEnumerator();

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            => GetEnumerator();

        public override string ToString()
            => $"Surface: {m_polygons.Count} polygons";
    }
}
