/*
 * Single-item overloads for selecting pins, nets and devices through a layout viewer collection
 * controller. Each one wraps its argument in a one-element array and forwards it to the
 * controller's array-taking Select or AddToSelection, so a caller holding one reference does not
 * have to build a collection itself.
 */
using System.Diagnostics.CodeAnalysis;
using MELMELIA.ProjectClasses;

namespace MELMELIA.LayoutViewer.Controllers
{
    public static class ILayoutViewerCollectionControllerExtensions
    {
        public static void Select(this ILayoutViewerCollectionController controller, PinRef pinDesc)
        {
            controller.Select(new[] { pinDesc });
        }

        /// <summary>
        /// The displayComponents flag is passed through unchanged, and only the net overloads take
        /// it.
        /// </summary>
        public static void Select(this ILayoutViewerCollectionController controller, NetRef netDesc, bool displayComponents)
        {
            controller.Select(new[] { netDesc }, displayComponents);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public static void Select(this ILayoutViewerCollectionController controller, DeviceRef deviceDesc)
        {
            controller.Select(new[] { deviceDesc });
        }

        /// <summary>
        /// AddToSelection differs from Select only in which controller method receives the array.
        /// These extensions keep no state of their own.
        /// </summary>
        public static void AddToSelection(this ILayoutViewerCollectionController controller, PinRef pinDesc)
        {
            controller.AddToSelection(new[] { pinDesc });
        }

        public static void AddToSelection(this ILayoutViewerCollectionController controller, NetRef netDesc, bool displayComponents)
        {
            controller.AddToSelection(new[] { netDesc }, displayComponents);
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "2")]
        public static void AddToSelection(this ILayoutViewerCollectionController controller, DeviceRef deviceDesc)
        {
            controller.AddToSelection(new[] { deviceDesc });
        }
    }
}
