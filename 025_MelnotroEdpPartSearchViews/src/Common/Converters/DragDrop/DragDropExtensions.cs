/*
 * Visual-tree and image helpers for drag-and-drop code.
 */
using System.Windows;
using System.Windows.Media;

namespace Melnotro.Edp.PartSearch.Views.Common.Converters.DragDrop
{
    public static class DragDropExtensions
    {
        /// <summary>
        /// Starts at the parent, so the child itself is never returned. Walks upward until an
        /// ancestor of type T is found, and returns null at the tree root.
        /// </summary>
        public static T FindVisualParent<T>(this DependencyObject child) where T : class
        {
            while (true)
            {
                var parentObject = VisualTreeHelper.GetParent(child);

                if (parentObject == null)
                {
                    return null;
                }
                if (parentObject is T)
                {
                    return parentObject as T;
                }
                child = parentObject;
            }
        }

        public static System.Drawing.Bitmap RenderBitmap(this System.Windows.Controls.Image imageControl)
        {
            // Wraps the image source in a data object with auto-conversion on. It then asks for a
            // GDI+ bitmap; the as-cast yields null if no such conversion is produced.
            var dataObject = new DataObject(DataFormats.Bitmap, imageControl.Source, true);

            return dataObject.GetData(typeof (System.Drawing.Bitmap)) as System.Drawing.Bitmap;
        }
    }
}
