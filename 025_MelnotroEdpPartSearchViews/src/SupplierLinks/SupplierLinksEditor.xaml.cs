/*
 * Lets the user reorder the supplier-link list by dragging its items. A left press on an item
 * records the pointer position. Moving the mouse starts a WPF move-drag once the pointer passes
 * the system drag threshold. The drop hands the dragged link and the link under the pointer to the
 * list model for reordering. The mouseDownPoint and isDragDrop fields carry this gesture state
 * between the handlers, and both drop and mouse-up clear them.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Edp.PartSearch.Views.SupplierLinks.ViewModels;

namespace Melnotro.Edp.PartSearch.Views.SupplierLinks
{
    /// <summary>
    /// Interaction logic for SupplierLinksEditor.xaml
    /// </summary>
    public partial class SupplierLinksEditor
    {
        /// <summary>
        /// Pointer position, relative to the editor, of the last left-button press on an item; it
        /// is null when no press is pending.
        /// </summary>
        private Point? mouseDownPoint;
        private bool isDragDrop;

        public SupplierLinksEditor()
        {
            InitializeComponent();
        }

        public SupplierLinksEditorViewModel Model => DataContext as SupplierLinksEditorViewModel;

        /// <summary>
        /// Reads the drag payload as a ManufacturerSupplierLinkViewModel; DoDragDrop below puts the
        /// dragged item's DataContext into that payload.
        /// </summary>
        private static object GetDragDropSourceData(IDataObject dataObject)
        {
            return dataObject.GetData(typeof(ManufacturerSupplierLinkViewModel));
        }

        private static object GetDragDropDestinationData(object sender)
        {
            return ((ListBoxItem)sender).DataContext;
        }

        private void EventSetter_OnDrop(object sender, DragEventArgs e)
        {
            Model?.SupplierLinks.ReorderItems(GetDragDropSourceData(e.Data), GetDragDropDestinationData(sender));

            isDragDrop = false;
            mouseDownPoint = null;
        }

        private void EventSetter_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && (sender is ListBoxItem))
                mouseDownPoint = e.GetPosition(this);
        }

        private void EventSetter_OnMouseMove(object sender, MouseEventArgs e)
        {
            if ((e.LeftButton == MouseButtonState.Pressed) && (sender is ListBoxItem))
            {
                if (isDragDrop)
                {
                    DoDragDrop(sender);
                }
                else if (mouseDownPoint != null)
                {
                    var diff = Point.Subtract(e.GetPosition(this), mouseDownPoint.Value);
                    // Either axis alone may reach its threshold; e.g. with both thresholds at 4, a
                    // move of (1, 5) starts a drag but (3, 3) does not.
                    if ((Math.Abs(diff.X) >= SystemParameters.MinimumHorizontalDragDistance) || (Math.Abs(diff.Y) >= SystemParameters.MinimumVerticalDragDistance))
                    {
                        isDragDrop = true;
                        DoDragDrop(sender);
                    }
                }
            }
        }

        private void EventSetter_OnPreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            isDragDrop = false;
            mouseDownPoint = null;
        }

        private void DoDragDrop(object sender)
        {
            var item = (ListBoxItem)sender;

            DragDrop.DoDragDrop(item, item.DataContext, DragDropEffects.Move);
        }
    }
}
