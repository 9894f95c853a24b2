/*
 * Owns a list of shapes kept in insertion order. Callers can add to it and enumerate it, and
 * disposing the collection disposes every added shape.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.LayoutViewer.Shapes
{
    class ShapeCollection : IEnumerable<Shape>, IDisposable
    {

        #region Fields ----------------------------------------------------------------------------

        private readonly List<Shape> m_shapes = new List<Shape>();
        private bool m_disposed;

        #endregion

        #region Public Methods --------------------------------------------------------------------

        public void Add(Shape shape)
        {
            m_shapes.Add(shape);
        }

        #endregion

        #region IDisposable Methods ---------------------------------------------------------------

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Disposing twice is a no-op. Shapes are disposed in the order they were added, and
            // the list itself is kept.
            if (!m_disposed && disposing)
            {
                foreach (Shape shape in m_shapes)
                {
                    shape.Dispose();
                }
                m_disposed = true;
            }
        }
        #endregion

        #region IEnumerable Methods ---------------------------------------------------------------
        
        public IEnumerator<Shape> GetEnumerator()
        {
            // Hands out the list's own enumerator, so adding a shape during enumeration makes the
            // enumeration throw.
            return ((IEnumerable<Shape>) m_shapes).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return ((IEnumerable<Shape>)m_shapes).GetEnumerator();
        }

        #endregion
    }
}
