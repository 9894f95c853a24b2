using HelixToolkit.Wpf;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Melnotro.LayerStackManager.Visualization
{
    /// <summary>
    /// Base for stack visuals; subclasses build their meshes in Rebuild and assign Content, using
    /// FrontMaterial and BackMaterial.
    /// </summary>
    public abstract class BaseVisualModel : ModelVisual3D
    {
        /// <summary>
        /// Gets or sets the face material at the layer top
        /// </summary>
        public Material FrontMaterial { get; set; }

        /// <summary>
        /// Gets or sets the face material at the layer bottom
        /// </summary>
        public Material BackMaterial { get; set; }

        /// <summary>
        /// Gets transformed model center in world coordinates
        /// </summary>
        public Point3D Center
        {
            get
            {
                // Transforms the local origin, so this assumes the model geometry is built centred
                // on its origin.
                return Transform.Transform(new Point3D(0, 0, 0));
            }
        }

        public BaseVisualModel()
        {
            FrontMaterial = Materials.Red;
            // A null back material leaves back faces unrendered unless a caller sets one.
            BackMaterial = null;
        }

        /// <summary>
        /// Rebuilds the visual content.
        /// </summary>
        public virtual void Rebuild()
        {
        }
    }
}
