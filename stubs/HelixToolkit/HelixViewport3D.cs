// Stand-in for HelixToolkit.Wpf: a plain WPF control that renders nothing but keeps its scene and camera.
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Media3D;

[assembly: XmlnsDefinition("http://helix-toolkit.org/wpf", "HelixToolkit.Wpf")]

namespace HelixToolkit.Wpf
{
    public class HelixViewport3D : Control
    {
        private bool orthographic;

        public ObservableCollection<Visual3D> Children { get; } = new ObservableCollection<Visual3D>();

        public ProjectionCamera Camera { get; set; } = new PerspectiveCamera();

        public bool IsRotationEnabled { get; set; } = true;

        /// <summary>Switching swaps the camera for one of the other kind at the same place.</summary>
        public bool Orthographic
        {
            get => orthographic;
            set
            {
                if (orthographic == value)
                    return;
                orthographic = value;
                ProjectionCamera camera = value ? new OrthographicCamera() : new PerspectiveCamera();
                camera.Position = Camera.Position;
                camera.LookDirection = Camera.LookDirection;
                camera.UpDirection = Camera.UpDirection;
                Camera = camera;
            }
        }
    }

    public static class CameraHelper
    {
        /// <summary>The stand-in moves the camera at once.</summary>
        public static void AnimateTo(this ProjectionCamera camera, Point3D newPosition, Vector3D newDirection, Vector3D newUpDirection, double animationTime)
        {
            camera.Position = newPosition;
            camera.LookDirection = newDirection;
            camera.UpDirection = newUpDirection;
        }

        /// <summary>The stand-in sets the width at once.</summary>
        public static void AnimateWidth(this OrthographicCamera camera, double newWidth, double animationTime)
        {
            camera.Width = newWidth;
        }
    }
}
