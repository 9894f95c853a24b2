/*
 * Runs a bound command once when the associated element comes near the bottom of its enclosing
 * ScrollViewer, then does nothing until the data context changes. On Loaded it finds the parent
 * ScrollViewer and listens to its scroll events. Both scrolling and every layout pass check the
 * scroll position and call Load. A new data context clears the loaded flag, so the next check can
 * run the command again. The isLoaded flag is the state these handlers share.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Melnotro.Controls.Wpf;
using DevExpress.Mvvm.UI.Interactivity;
using ScrollViewer = System.Windows.Controls.ScrollViewer;

namespace Melnotro.Edp.PartSearch.Views.Common.Behaviors
{
    public sealed class DeferredLoadingBehavior : Behavior<FrameworkElement>, ILoadCommandSource
    {
        /// <summary>
        /// Extra margin added to the element's own height when asking whether the viewer is
        /// scrolled to the end.
        /// </summary>
        private const double Offset = 10.0;

        public static readonly DependencyProperty CommandProperty =
            DependencyProperty.Register("Command", typeof(ICommand), typeof(DeferredLoadingBehavior),
                new FrameworkPropertyMetadata(null));

        public static readonly DependencyProperty CommandParameterProperty =
            DependencyProperty.Register("CommandParameter", typeof(object), typeof(DeferredLoadingBehavior),
                new FrameworkPropertyMetadata(null));

        /// <summary>
        /// Set only after a ScrollViewer has been found and subscribed to, so OnDetaching
        /// unsubscribes only what was subscribed.
        /// </summary>
        private bool isScrollerInitialized;
        private ScrollViewer scroller;

        private bool isLoaded;

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        [Bindable(true), Category("Action")]
        [Localizability(LocalizationCategory.NeverLocalize)]
        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            AssociatedObject.Loaded += AssociatedObjectOnLoaded;
            AssociatedObject.DataContextChanged += AssociatedObjectOnDataContextChanged;
            AssociatedObject.LayoutUpdated += AssociatedObjectOnLayoutUpdated;
        }

        protected override void OnDetaching()
        {
            if (isScrollerInitialized)
            {
                scroller.ScrollChanged -= ScrollerOnScrollChanged;
            }
            AssociatedObject.Loaded -= AssociatedObjectOnLoaded;
            AssociatedObject.DataContextChanged -= AssociatedObjectOnDataContextChanged;
            AssociatedObject.LayoutUpdated -= AssociatedObjectOnLayoutUpdated;
            base.OnDetaching();
        }

        private void AssociatedObjectOnLoaded(object sender, RoutedEventArgs routedEventArgs)
        {
            // If there is no ScrollViewer ancestor, the command is never run, because both
            // position checks need a scroller.
            scroller = AssociatedObject.FindVisualParent<ScrollViewer>();
            if (scroller == null)
            {
                return;
            }
            scroller.ScrollChanged += ScrollerOnScrollChanged;
            isScrollerInitialized = true;
        }

        private void AssociatedObjectOnDataContextChanged(object sender, DependencyPropertyChangedEventArgs args)
        {
            Unload();
        }

        private void AssociatedObjectOnLayoutUpdated(object sender, System.EventArgs eventArgs)
        {
            // Lets the position check run without any scroll event, for example on the first
            // layout pass after the scroller is known.
            TryLoad();
        }

        private void ScrollerOnScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            if (isLoaded)
            {
                return;
            }
            var offset = AssociatedObject.ActualHeight + Offset;
            if (!WpfExtensions.IsScrolledToEnd(e.ExtentHeight, e.ViewportHeight, e.VerticalOffset, offset))
            {
                return;
            }
            Load();
        }

        private void TryLoad()
        {
            if (isLoaded || scroller == null)
            {
                return;
            }
            var offset = AssociatedObject.ActualHeight + Offset;
            // Reads the position straight from the scroller, using ContentVerticalOffset where the
            // scroll handler uses the event's VerticalOffset.
            if (!WpfExtensions.IsScrolledToEnd(scroller.ExtentHeight, scroller.ViewportHeight, scroller.ContentVerticalOffset, offset))
            {
                return;
            }
            Load();
        }

        private void Load()
        {
            // A null Command leaves isLoaded false, so a command bound later still runs on the
            // next check. CanExecute is not consulted. The flag is set after Execute, so if
            // Execute throws the flag stays false and a later check tries again.
            if (isLoaded || Command == null)
            {
                return;
            }
            Command.Execute(this.CommandParameter);
            isLoaded = true;
        }

        private void Unload()
        {
            if (!isLoaded)
            {
                return;
            }
            isLoaded = false;
        }
    }
}
