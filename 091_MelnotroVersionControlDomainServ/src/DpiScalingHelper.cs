/*
 * Classifies the screen DPI as default or large by reading the WPF device transform of a temporary
 * window source.
 */
using Melnotro.VersionControl.Contracts.Models;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media;

namespace Melnotro.VersionControl.DomainServices
{
    public static class DpiScalingHelper
    {
        /// <summary>
        /// At or above this many pixels per inch the scaling counts as Large; 96 is the WPF
        /// baseline at 100% scaling.
        /// </summary>
        private const int DpiScalingLargeSize = 144;
        private const int DpiDefaultValue = 96;
        public static DpiScaling GetDpiScaling()
        {
            Point pixelSize = TransformDpiToPixels(new Point(1, 1));
            // Both axes must stay under 144 for Default. At 125% scaling, 1.25 × 96 = 120 gives
            // Default. At 150%, 1.5 × 96 = 144 gives Large.
            return (int)pixelSize.X < DpiScalingLargeSize && (int)pixelSize.Y < DpiScalingLargeSize ? DpiScaling.Default : DpiScaling.Large;
        }

        private static Point TransformDpiToPixels(Point pointInDpi)
        {
            Matrix transformMatrix = Matrix.Identity;
            // The HwndSource is created only to reach its CompositionTarget and is disposed at
            // once; if the target is null, the identity matrix leaves the result at 1 × 96 = 96.
            using (var hwndSource = new HwndSource(new HwndSourceParameters()))
            {
                if (hwndSource.CompositionTarget != null)
                {
                    Matrix originalMatrix = hwndSource.CompositionTarget.TransformToDevice;
                    transformMatrix.Scale(originalMatrix.M11, originalMatrix.M22);
                }
            }

            // Scaling the point (1, 1) gives the device factor per axis, which is then multiplied
            // into pixels per inch.
            var matrixTransformMatrix = transformMatrix.Transform(pointInDpi);

            // get pixels per inch (dpi)
            matrixTransformMatrix.X = matrixTransformMatrix.X * DpiDefaultValue;
            matrixTransformMatrix.Y = matrixTransformMatrix.Y * DpiDefaultValue;

            return matrixTransformMatrix;
        }
    }
}
