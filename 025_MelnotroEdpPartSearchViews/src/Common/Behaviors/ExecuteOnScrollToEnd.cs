/*
 * Attached property that runs a command when a scrollable element is scrolled to its bottom, at
 * most once per second. Setting the property adds a ScrollChanged handler to the element. The
 * handler reads the command back from the element on each event.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Melnotro.Edp.PartSearch.Views.Common.Behaviors
{
    public static class ExecuteOnScrollToEnd
    {
        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.RegisterAttached("Command", typeof(ICommand), typeof(ExecuteOnScrollToEnd),
                new PropertyMetadata(null, OnCommandPropertyChanged));

        private static readonly TimeSpan SuppressMultipleRunDelay = TimeSpan.FromSeconds(1d);

        private const double OffsetRows = 0; // Rows

        /// <summary>
        /// Static, so the one-second window is shared by every element using this property: a run
        /// on one list suppresses all others within that second.
        /// </summary>
        private static DateTime lastFireTime = DateTime.MinValue;

        public static ICommand GetCommand(DependencyObject obj)
        {
            return (ICommand)obj.GetValue(CommandProperty);
        }

        public static void SetCommand(DependencyObject obj, ICommand value)
        {
            obj.SetValue(CommandProperty, value);
        }

        private static void OnCommandPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            (sender as UIElement)?.AddHandler(ScrollViewer.ScrollChangedEvent, new ScrollChangedEventHandler(ScrollChanged));
        }

        private static void ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Ignores events with no vertical movement, such as pure resizes or horizontal
            // scrolling, and layouts that have no height yet.
            if (e.ExtentHeight <= 0 || e.ViewportHeight <= 0 || e.VerticalChange == 0)
            {
                return;
            }

            var uiElement = sender as UIElement;
            if (uiElement == null)
            {
                return;
            }

            var command = GetCommand(uiElement);
            if (command == null)
            {
                return;
            }

            // Content that fits inside the viewport cannot scroll further, so nothing runs.
            if (e.ViewportHeight >= e.ExtentHeight || !command.CanExecute(null))
            {
                return;
            }

            if (!WpfExtensions.IsScrolledToEnd(e.ExtentHeight, e.ViewportHeight, e.VerticalOffset, OffsetRows))
            {
                return;
            }

            var now = DateTime.Now;
            // For example, after a run at time t, an event at t+0.4s is dropped and one at t+1s
            // runs.
            if (now < lastFireTime + SuppressMultipleRunDelay)
            {
                return; // suppress multiple command fires
            }

            lastFireTime = now;
            command.Execute(null);
        }
    }
}
