/*
 * Adapts WPF and GDI+ objects to the drag-and-drop object's handle-based setters, and flattens a
 * dictionary of value sequences into key/value pairs.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using Melnotro.Edp.Search.Common.View.Utils;
using RT_DragDrop;

namespace Melnotro.Edp.PartSearch.Plugin.EdpInteraction
{
    internal static class Extensions
    {
        public static void SetDragImage(this IDragDropObject obj, Bitmap bitmap)
        {
            var bitmapHandle = bitmap.GetHbitmap();
            obj.SetDragImage((uint)bitmapHandle.ToInt32());
        }

        public static void SetSourceWindow(this IDragDropObject obj, UIElement uiElement)
        {
            var windowHandle = uiElement.FindWinFormsParentForm().Handle;
            obj.SetSourceWindow(windowHandle);
        }

        /// <summary>
        /// Emits one pair per value, so a key whose sequence is empty contributes nothing; for
        /// example {A: [1, 2], B: []} yields (A, 1) and (A, 2).
        /// </summary>
        public static IEnumerable<KeyValuePair<TKey, TValue>> Rollout<TKey, TValue>(this IDictionary<TKey, IEnumerable<TValue>> source)
        {
            return source.SelectMany(p => p.Value, (p, value) => new KeyValuePair<TKey, TValue>(p.Key, value));
        }
    }
}
