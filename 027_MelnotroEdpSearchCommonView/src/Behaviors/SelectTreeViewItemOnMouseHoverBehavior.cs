/*
 * Attached flag that, when set to true on an element, makes mouse movement over a TreeViewItem
 * select and focus that item. Setting it back to false removes the handler. The handler is
 * registered through WeakEventManager, so the subscription alone does not keep the element alive.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.Search.Common.View.Behaviors
{
    public class SelectTreeViewItemOnMouseHoverBehavior
    {
        /// <summary>
        /// Each change runs OnIsEnabledChanged, which adds or removes the weak MouseMove handler on
        /// the element the property is set on.
        /// </summary>
        public static readonly DependencyProperty IsEnabledProperty = DependencyProperty.RegisterAttached("IsEnabled", 
            typeof(bool), typeof(SelectTreeViewItemOnMouseHoverBehavior), 
            new PropertyMetadata(OnIsEnabledChanged));

        public static bool GetIsEnabled(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsEnabledProperty);
        }

        public static void SetIsEnabled(DependencyObject obj, bool value)
        {
            obj.SetValue(IsEnabledProperty, value);
        }

        private static void OnIsEnabledChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as FrameworkElement;
            if ((bool)e.NewValue)
            {
                WeakEventManager<FrameworkElement, MouseEventArgs>.AddHandler(element, "MouseMove", OnMouseMove);
            }
            else
            {
                WeakEventManager<FrameworkElement, MouseEventArgs>.RemoveHandler(element, "MouseMove", OnMouseMove);
            }
        }

        /// <summary>
        /// Senders other than TreeViewItem are ignored. MouseMove bubbles, so the innermost item
        /// under the pointer sees it first. Marking it handled stops its ancestor items from
        /// reselecting themselves.
        /// </summary>
        private static void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!(sender is TreeViewItem treeViewItem))
            {
                return;
            }

            treeViewItem.IsSelected = true;
            treeViewItem.Focus();
            e.Handled = true;
        }
    }
}
