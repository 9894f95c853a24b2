/*
 * Attached properties that replace a checkbox's click with custom toggling of two flags. Setting
 * IsLayerModeWithModificationEnabled to true adds a preview mouse-down handler to the checkbox,
 * and false removes it. A plain click flips VisibleLayerModeBinding. A Ctrl click flips
 * SignleLayerModeBinding and forces VisibleLayerModeBinding to true. The flags only store values,
 * so their effect comes from whatever is bound to them.
 */
using System.Windows;
using System.Windows.Input;
using Melnotro.Controls.Wpf;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Behaviors
{
    public class LayerModeModificationBehavior
    {
        #region DependencyProperty

        #region SignleLayerModeBindingProperty
        /// <summary>
        /// Holds the flag that Ctrl clicks toggle. Its default is false.
        /// </summary>
        public static readonly DependencyProperty SignleLayerModeBindingProperty =
            DependencyProperty.RegisterAttached("SignleLayerModeBinding", typeof(bool), typeof(LayerModeModificationBehavior),
                                                new PropertyMetadata(false));

        #endregion

        #region VisibleLayerModeBindingProperty

        public static readonly DependencyProperty VisibleLayerModeBindingProperty =
            DependencyProperty.RegisterAttached("VisibleLayerModeBinding", typeof(bool), typeof(LayerModeModificationBehavior),
                                                new PropertyMetadata(false));
        #endregion

        #region IsLayerModeWithModificationEnabledProperty
        public static readonly DependencyProperty IsLayerModeWithModificationEnabledProperty =
            DependencyProperty.RegisterAttached("IsLayerModeWithModificationEnabled", typeof(bool), typeof(LayerModeModificationBehavior),
                                                new PropertyMetadata(false, OnIsLayerModeWithModificationChanged));

        private static void OnIsLayerModeWithModificationChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only CheckBox targets are handled. Other elements ignore the property.
            var checkBox = d as CheckBox;
            if (checkBox != null)
            {
                if (GetIsLayerModeWithModificationEnabled(d))
                {
                    // The true argument makes the handler run even when the event has already been
                    // marked handled along its route.
                    checkBox.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnPreviewMouseDown), true);
                }
                else
                {
                    checkBox.RemoveHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(OnPreviewMouseDown));
                }
            }
        }
        private static void OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            var checkBox = sender as CheckBox;
            if (checkBox == null)
            {
                return;
            }
            // Equality means Control alone, so Ctrl+Shift falls through to the plain-click branch.
            // Example: single false and visible false becomes single true and visible true. A
            // second Ctrl click gives single false and visible true.
            if (Keyboard.Modifiers == ModifierKeys.Control) //To set only single layer as solo
            {
                var signleLayerModeValue = GetSignleLayerModeBinding(checkBox);
                var visibleValue = GetVisibleLayerModeBinding(checkBox);
                SetSignleLayerModeBinding(checkBox, !signleLayerModeValue);
                if (!visibleValue)
                {
                    SetVisibleLayerModeBinding(checkBox, true);
                }
            }
            else
            {
                var visibleLayerModeValue = GetVisibleLayerModeBinding(checkBox);
                SetVisibleLayerModeBinding(checkBox, !visibleLayerModeValue);
                
            }
            // The click is consumed here, so handlers that skip handled events do not also process
            // it as an ordinary click.
            e.Handled = true;
        }

      
        #endregion

        #region GetSet Properties
        /// <summary>
        /// Setting this value runs the change callback, which adds or removes the mouse handler.
        /// </summary>
        public static void SetIsLayerModeWithModificationEnabled(DependencyObject element, bool value)
        {
            element.SetValue(IsLayerModeWithModificationEnabledProperty, value);
        }

        public static bool GetIsLayerModeWithModificationEnabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsLayerModeWithModificationEnabledProperty);
        }

        /// <summary>
        /// Written by the mouse handler. A two-way binding on this property carries each toggle
        /// back to its source.
        /// </summary>
        public static void SetVisibleLayerModeBinding(DependencyObject element, bool value)
        {
            element.SetValue(VisibleLayerModeBindingProperty, value);
        }

        public static bool GetVisibleLayerModeBinding(DependencyObject element)
        {
            return (bool)element.GetValue(VisibleLayerModeBindingProperty);
        }

        public static void SetSignleLayerModeBinding(DependencyObject element, bool value)
        {
            element.SetValue(SignleLayerModeBindingProperty, value);
        }

        public static bool GetSignleLayerModeBinding(DependencyObject element)
        {
            return (bool)element.GetValue(SignleLayerModeBindingProperty);
        }
        #endregion
        #endregion
    }
}
