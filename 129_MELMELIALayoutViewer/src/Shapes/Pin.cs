/*
 * Pin bundles a component pin's outline shape and text label with its package pin and name, and
 * disposes both drawables.
 */
using System;
using SharpDX;
using OdbSymbols = MELMELIA.Odb.Features;
using OdbEda = MELMELIA.Odb.Eda;

namespace MELMELIA.LayoutViewer.Shapes
{
    internal class Pin : IDisposable
    {
        private bool m_disposed;

        public Shape Outline { get; }

        public Vector2 Centre { get; }

        public Text Text { get; set; }

        public OdbEda.PackagePin PackagePin { get; }

        public string Name { get; }

        public Pin(Shape outline, Text text, OdbEda.ComponentPin odbPin)
        {
            Outline = outline;
            Text = text;
            // Centre is read from the text's location once, so text must not be null here, and
            // Centre does not follow a later Text replacement.
            Centre = text.Location;

            PackagePin = odbPin.PackagePin;
            Name = odbPin.Name;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Outline and the current Text are disposed only on the first call made with disposing
        /// true. m_disposed is set on every path, so later calls do nothing.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_disposed && disposing)
            {
                Outline.Dispose();
                Text.Dispose();
            }

            m_disposed = true;
        }
    }
}
