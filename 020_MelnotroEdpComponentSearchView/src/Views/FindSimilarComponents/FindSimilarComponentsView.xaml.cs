/*
 * Sends mouse-wheel scrolling to an open value combobox's drop-down instead of to the outer view.
 * Opening a drop-down stores the ScrollViewer found in its popup. The outer viewer's preview wheel
 * handler then scrolls that inner viewer and marks the event handled. Closing the drop-down clears
 * the field, so the outer view scrolls normally again.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using DevExpress.Xpf.Core.Native;

namespace Melnotro.Edp.ComponentSearch.View.Views.FindSimilarComponents
{
    /// <summary>
    /// Interaction logic for FindSimilarComponentsView.xaml
    /// </summary>
    public partial class FindSimilarComponentsView : UserControl
    {
        /// <summary>
        /// Set only while a value combobox drop-down is open; null means wheel events go to the
        /// main viewer.
        /// </summary>
        private ScrollViewer openedValueComboboxScrollViewer;

        public FindSimilarComponentsView()
        {
            InitializeComponent();
        }

        private void MainScrollViewer_OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var innerScrollViewer = openedValueComboboxScrollViewer;
            if (innerScrollViewer == null)
            {
                return;
            }

            // The wheel delta is scaled by the ratio of the two viewport heights. For example,
            // Delta 120 with an inner viewport of 200 and an outer one of 400 moves the offset up
            // by 60. Marking the event handled stops the main viewer from scrolling as well.
            innerScrollViewer.ScrollToVerticalOffset(innerScrollViewer.VerticalOffset - (e.Delta * (innerScrollViewer.ViewportHeight / MainScrollViewer.ViewportHeight)));
            e.Handled = true;
        }

        private void ValueComboBox_OnDropDownOpened(object sender, System.EventArgs e)
        {
            var popup = ((FrameworkElement)sender).FindElementByType<Popup>();
            if (popup == null)
            {
                return;
            }
            // If no ScrollViewer is found, the field becomes null and the wheel is not redirected
            // for this drop-down.
            openedValueComboboxScrollViewer = popup.Child.VisualChildren()?.FirstOrDefault(x => x is ScrollViewer) as ScrollViewer;
        }

        private void ValueComboBox_OnDropDownClosed(object sender, System.EventArgs e)
        {
            openedValueComboboxScrollViewer = null;
        }
    }
}
