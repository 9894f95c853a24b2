/*
 * Keeps a Breadcrumb control and an INavigationSource in step in both directions. When the source
 * reports a new path, or when the breadcrumb first loads, the path is replayed into the breadcrumb
 * as a chain of parent/child trail entries. When the user picks an item in the breadcrumb, the
 * breadcrumb's trail is written back to the source. Both directions run inside the breadcrumb's
 * BeginUpdate/EndUpdating pair.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Melnotro.LayerStackManager.UI.Controls.Breadcrumb;
using Melnotro.LayerStackManager.UI.ViewModels.Abstracts;
using DevExpress.Mvvm.UI.Interactivity;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public class BreadcrumbNavigationBehavior : Behavior<Breadcrumb>
    {
        public static readonly DependencyProperty NavigationSourceProperty =
            DependencyProperty.Register(nameof(NavigationSource), typeof(INavigationSource), typeof(BreadcrumbNavigationBehavior), new PropertyMetadata(null, OnNavigationSourceChanged));


        public INavigationSource NavigationSource
        {
            get => (INavigationSource)GetValue(NavigationSourceProperty);
            set => SetValue(NavigationSourceProperty, value);
        }

        /// <summary>
        /// Property-changed callback that subscribes to the new source's NavigationPathChanged. It
        /// can fire before the behavior is attached, which is why OnNavigationPathChanged returns
        /// early when AssociatedObject is missing.
        /// </summary>
        private static void OnNavigationSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is BreadcrumbNavigationBehavior behavior)
                behavior.RegisterEvents();
        }

        private void RegisterEvents()
        {
            if (NavigationSource == null) return;
            NavigationSource.NavigationPathChanged += OnNavigationPathChanged;
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += OnBreadcrumbLoaded;
            AssociatedObject.NavigateToSelectedItem += OnNavigateToSelectedItem;            
            base.OnAttached();
        }

        private void OnNavigateToSelectedItem(object sender, RoutedEventArgs e)
        {
            AssociatedObject.BeginUpdate();

            // The finally block makes sure EndUpdating always follows BeginUpdate, even when
            // SetNavigationPath throws.
            try
            {                
                NavigationSource?.SetNavigationPath(AssociatedObject.GetTrail());
            }
            finally
            {                
                AssociatedObject.EndUpdating();
            }
        }

        private void OnBreadcrumbLoaded(object sender, RoutedEventArgs e)
        {
            // The handler removes itself, so the initial fill from the source happens only on the
            // first Loaded.
            AssociatedObject.Loaded -= OnBreadcrumbLoaded;

            OnNavigationPathChanged(sender, EventArgs.Empty);
        }

        protected override void OnDetaching()
        {
            if (NavigationSource != null)
            {
                NavigationSource.NavigationPathChanged -= OnNavigationPathChanged;
            }

            AssociatedObject.NavigateToSelectedItem -= OnNavigateToSelectedItem;

            base.OnDetaching();
        }

        private void OnNavigationPathChanged(object sender, EventArgs e)
        {
            if (AssociatedObject == null) return;

            AssociatedObject.BeginUpdate();

            try
            {
                var source = NavigationSource?.GetNavigationPath();
                if (source == null)
                    source = new List<object>();
                // Each item is added with the previous item as its parent, starting from null. A
                // path [A, B, C] gives AddTrail(null, A), AddTrail(A, B), then AddTrail(B, C). A
                // null path is treated as empty, so nothing is added.
                object parent = null;
                foreach (var item in source)
                {
                    this.AssociatedObject.AddTrail(parent, item);

                    parent = item;
                }
            }
            finally
            {
                AssociatedObject.EndUpdating();
            }
        }
    }
}
