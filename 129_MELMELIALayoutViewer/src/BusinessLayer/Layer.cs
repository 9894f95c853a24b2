/*
 * Provides shared layer state: name, enabled flag, order, colour and opacity, with white and full
 * opacity as defaults. Dispose delegates to the subclass's Dispose(bool), and ToString returns the
 * name.
 */
using System.Runtime.CompilerServices;
using SharpDX;

[assembly: InternalsVisibleTo("LayoutViewerTest")]
namespace MELMELIA.LayoutViewer.BusinessLayer
{
    internal abstract class LayerBase : ILayer
    {
        public bool Enabled { get; set; }

        public string Name { get; }
        public int Order { get; set; }
        public Color Colour { get; set; } = Color.White;
        public float Opacity { get; set; } = 1.0f;
        
        protected LayerBase(string name)
        {
            Name = name;
        }

        public void Dispose()
        {
            Dispose(true);
        }
        
        protected abstract void Dispose(bool disposing);

        public override string ToString()
        {
            return Name;
        }
    }
}
