/*
 * A named layer of a given LayerType that owns shapes, components and lines. AllSelectables
 * exposes them, plus each component pin's outline, as one highlightable sequence, and Dispose
 * releases the collections once.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.LayoutViewer.Shapes;
using MELMELIA.Odb;

namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal class GeometryLayer : LayerBase, IGeometryLayer
    {
        private bool m_disposed;

        public LayerType Type { get; }

        public ShapeCollection Shapes { get; private set; } = new ShapeCollection();

        /// <summary>
        /// Union drops duplicates, and the sequence is rebuilt on each access, so later changes to
        /// the collections show up.
        /// </summary>
        public IEnumerable<IHighlightable> AllSelectables { get {
                return Shapes
                    .Union<IHighlightable>( Components )
                    .Union( Lines )
                    .Union( PinOutlines )
                    ;
        } }

        private IEnumerable<IHighlightable> PinOutlines { get {
            return Components.SelectMany( c => c.Pins.Select( p => p.Outline ) );
        } }

        public ComponentCollection Components { get; private set; } = new ComponentCollection();

        public List<Line> Lines { get; } = new List<Line>();

        public GeometryLayer( string name, LayerType type ) : base( name )
        {
            Type = type;
        }

        protected override void Dispose( bool disposing )
        {
            // The flag makes repeated Dispose calls do nothing after the first.
            if( !m_disposed && disposing )
            {
                Lines.Clear();
                Shapes.Dispose();
                Components.Dispose();

                m_disposed = true;
            }
        }
        /// <summary>
        /// Re-enumerates every selectable and pin outline on each call and stops at the first
        /// highlighted one.
        /// </summary>
        public bool IsAnythingHighlighted => AllSelectables.Any( ( s ) => s.IsHighlighted );

    }
}
