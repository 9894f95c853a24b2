/*
 * Manages selection, keyboard focus and double-click eligibility on a LayersTreeListView attached
 * as the service's associated object.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.ViewModels.ServiceInterfaces;
using Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Controls.TreeListViews;
using DevExpress.Mvvm.UI;
using DevExpress.Xpf.Core.Native;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Services
{
    internal class LayerListService : ServiceBase, ILayerListService
    {
        #region Properties

        private LayersTreeListView View
        {
            // Throws if the associated object is of any other type.
            get { return (LayersTreeListView) AssociatedObject; }
        }

        #endregion

        #region ILayerListService Members

        public void FocusTo(object content)
        {
            var items = View as ItemsControl;
            // The first LayerTreeNode whose Data matches content by == is chosen; when none
            // matches, nothing changes.
            var foundChild = items == null
                ? null
                : items.Items.OfType<LayerTreeNode>().FirstOrDefault(x => x.Data == content);

            if (foundChild != null)
            {
                View.SelectedItem = foundChild;
                // The container is null when the item has no generated container, so selection can
                // change without focus moving.
                var item = (System.Windows.Controls.ListViewItem)View.ItemContainerGenerator.ContainerFromItem(View.SelectedItem);

                if (item != null)
                {
                    item.Focus();
                }
            }
        }

        public void BringIntoFocus()
        {
            View.Focus();
            // Selecting the first item comes after focusing the view so that its container can
            // then take keyboard focus.
            View.SelectedIndex = 0;

            var item = (System.Windows.Controls.ListViewItem) View.ItemContainerGenerator.ContainerFromItem(View.SelectedItem);
            if (item != null)
            {
                item.Focus();
            }
        }

        /// <summary>
        /// For mouse events, editing is refused when the click lands on the Border named
        /// PART_HEADER or inside an InGridBulletCheckbox; a click that hits no element and any
        /// other parameter type allow editing.
        /// </summary>
        public bool CanEditSelected(object param)
        {
            if (param is MouseButtonEventArgs)
            {
                var mouseButtonEventArgs = (MouseButtonEventArgs) param;
                var hittest = VisualTreeHelper.HitTest(View, mouseButtonEventArgs.GetPosition(View));

                var hitVisual = hittest?.VisualHit as FrameworkElement;
                if (hitVisual == null)
                {
                    return true;
                }

                var elementToEvaluate = hitVisual;
                // The clicked element counts directly only when it is itself a Border; otherwise
                // its nearest Border ancestor is checked.
                if (hitVisual.GetType() != typeof (System.Windows.Controls.Border))
                {
                    elementToEvaluate = LayoutHelper.FindParentObject<System.Windows.Controls.Border>(hitVisual);
                }

                if (elementToEvaluate.Name == "PART_HEADER")
                {
                    return false;
                }

                return LayoutHelper.FindParentObject<InGridBulletCheckbox>(hitVisual) == null;
            }
            return true;
        }

        #endregion
    }
}
