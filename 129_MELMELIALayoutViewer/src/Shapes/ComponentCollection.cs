/*
 * Owns a list of components for the viewer, enumerates them in insertion order, and disposes all
 * of them together.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MELMELIA.LayoutViewer.Shapes
{
    /// <summary>
    /// Holds the collections of components and pins for the LayerViewer control.
    /// </summary>
    internal class ComponentCollection : IEnumerable<Component>, IDisposable
    {
        private readonly List<Component> m_components = new List<Component>();
        private bool m_disposed = false;

        /// <summary>
        /// Duplicates are not checked; a component added twice is enumerated and disposed twice.
        /// </summary>
        public void Add(Component component)
        {
            this.m_components.Add(component);
        }

        #region IDisposable
        public void Dispose() => Dispose(true);
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed & disposing)
            {
                // For each component, this calls its own Dispose, then disposes its text layout
                // and each of its pins as well.
                foreach (var component in this.m_components)
                {
                    component.Dispose();
                    component.Text.Layout.Dispose();
                    foreach (var pin in component.Pins)
                    {
                        pin.Dispose();
                    }
                }
                m_disposed = true;
            }
        }
        #endregion

        #region IEnumerable
        /// <summary>
        /// Enumerates the live list, so adding a component during a foreach throws
        /// InvalidOperationException.
        /// </summary>
        public IEnumerator<Component> GetEnumerator() => this.m_components.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => this.m_components.GetEnumerator();
        #endregion
    }
}
