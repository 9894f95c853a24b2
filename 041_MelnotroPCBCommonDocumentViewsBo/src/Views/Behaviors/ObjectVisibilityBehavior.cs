/*
 * Attached behavior that lets a list view step a value on its selected items by keyboard or mouse
 * wheel. When IsVisibilityChangedByMouseWheel changes on a ListView, wheel and key preview
 * handlers are attached. Right arrow and wheel up run IncreaseChangeCommand. Left arrow and a
 * non-positive wheel delta run DecreaseChangeCommand. Each command runs once per selected item,
 * only where CanExecute allows it. If a command is unset, that direction does nothing.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using Melnotro.Controls.Wpf;

namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Views.Behaviors
{
    public class ObjectVisibilityBehavior
    {
        #region DependencyProperty

        #region IsVisibilityChangedByMouseWheel

        public static readonly DependencyProperty IsVisibilityChangedByMouseWheelProperty =
            DependencyProperty.RegisterAttached("IsVisibilityChangedByMouseWheel", typeof(bool), typeof(ObjectVisibilityBehavior),
                new UIPropertyMetadata(false, OnIsVisibilityChangedByMouseWheelChanged));

        public static bool GetIsVisibilityChangedByMouseWheel(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsVisibilityChangedByMouseWheelProperty);
        }

        public static void SetIsVisibilityChangedByMouseWheel(DependencyObject obj, bool value)
        {
            obj.SetValue(IsVisibilityChangedByMouseWheelProperty, value);
        }

        #endregion

        #region IncreaseChangeCommand

        public static readonly DependencyProperty IncreaseChangeCommandProperty =
            DependencyProperty.RegisterAttached("IncreaseChangeCommand", typeof(ICommand), typeof(ObjectVisibilityBehavior));

        public static ICommand GetIncreaseChangeCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(IncreaseChangeCommandProperty);
        }

        public static void SetIncreaseChangeCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(IncreaseChangeCommandProperty, value);
        }
        #endregion

        #region DecreaseChangeCommand

        public static readonly DependencyProperty DecreaseChangeCommandProperty =
            DependencyProperty.RegisterAttached("DecreaseChangeCommand", typeof(ICommand), typeof(ObjectVisibilityBehavior));

        public static ICommand GetDecreaseChangeCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(DecreaseChangeCommandProperty);
        }

        public static void SetDecreaseChangeCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(DecreaseChangeCommandProperty, value);
        }
        #endregion

        private static void OnIsVisibilityChangedByMouseWheelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var listView = d as ListView;
            // Targets other than ListView are ignored.
            if (listView != null)
            {
                listView.PreviewMouseWheel += OnMouseWheel;
                listView.PreviewKeyDown += OnKeyDown;
            }
        }

        private static void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Left
                || e.Key == Key.Right)
            {
                var listView = (ListView)sender;
                if (listView?.SelectedItems != null
                    && listView.SelectedItems.Count > 0)
                {
                    // Key presses that come from a TextBox are left to it. The check compares
                    // exact types, so a type derived from TextBox does not count.
                    if (e.OriginalSource?.GetType() != typeof(TextBox))
                    {
                        foreach (var item in listView.SelectedItems)
                        {
                            // The command is chosen inside the loop but depends only on the key,
                            // so every selected item gets the same command.
                            var command = e.Key == Key.Right ? GetIncreaseChangeCommand(listView) : GetDecreaseChangeCommand(listView);

                            if (command != null && command.CanExecute(item))
                            {
                                command.Execute(item);
                            }
                        }
                        // The event is handled only when the selection is not empty and the source
                        // is not a TextBox. Otherwise the arrow key keeps its default behavior.
                        e.Handled = true;
                    }
                }
            }
        }

        private static void OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var listView = (ListView)sender;
            if (listView?.SelectedItems != null
                && listView.SelectedItems.Count > 0)
            {
                // The hit test finds the visual under the pointer, and its DataContext identifies
                // the item being scrolled over.
                var hitTest = VisualTreeHelper.HitTest(listView, e.GetPosition(listView));
                var element = hitTest?.VisualHit as FrameworkElement;

                // Acts only when the pointer is over a selected item. Example: with A and B
                // selected, wheel up over B runs the increase command for both A and B. Over an
                // unselected C nothing runs and the event stays unhandled.
                if (element?.DataContext != null && listView.SelectedItems.Contains(element.DataContext))
                {
                    foreach (var item in listView.SelectedItems)
                    {
                        var command = e.Delta > 0 ? GetIncreaseChangeCommand(listView) : GetDecreaseChangeCommand(listView);

                        if (command != null && command.CanExecute(item))
                        {
                            command.Execute(item);
                        }
                    }
                    e.Handled = true;
                }
            }
        }

        #endregion  DependencyProperty
    }
}
