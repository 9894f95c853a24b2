/*
 * Freezes a TableView's grid columns while a LayerGrid changes its layer stack.
 * PreviewLayerStackChange starts a column update and LayerStackChanged ends it. The two events
 * must therefore arrive in pairs for every BeginUpdate to get its EndUpdate.
 */
using System.Windows;
using DevExpress.Xpf.Grid;
using System;
using Melnotro.LayerStackManager.UI.Controls;
using Melnotro.LayerStackManager.UI.Controls.GridControls.Controls;
using System.Windows.Controls;
using System.Windows.Threading;
using Melnotro.ExtensibleLibraries.Wpf;

namespace Melnotro.LayerStackManager.UI.Behaviors
{
    public class LayerGridUpdateSourceBehavior : System.Windows.Interactivity.Behavior<TableViewEx>
    {
        public static readonly DependencyProperty SourceGridProperty =
            DependencyProperty.Register(nameof(SourceGrid), typeof(LayerGrid), typeof(LayerGridUpdateSourceBehavior), new PropertyMetadata(null, OnSourceGridChanged));

        /// <summary>
        /// Property-changed callback that subscribes to the new grid's PreviewLayerStackChange and
        /// LayerStackChanged events.
        /// </summary>
        private static void OnSourceGridChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is LayerGridUpdateSourceBehavior behavior)
                behavior.RegisterEvents();
        }

        public LayerGrid SourceGrid
        {
            get => (LayerGrid)GetValue(SourceGridProperty);
            set => SetValue(SourceGridProperty, value);
        }

        private void RegisterEvents()
        {
            if (SourceGrid == null) return;
            SourceGrid.PreviewLayerStackChange += OnLayerStackChange;
            SourceGrid.LayerStackChanged += OnLayerStackChanged;
        }
        
        protected override void OnDetaching()
        {
            if (SourceGrid != null)
            {
                SourceGrid.PreviewLayerStackChange -= OnLayerStackChange;
                SourceGrid.LayerStackChanged -= OnLayerStackChanged;
            }

            base.OnDetaching();
        }

        private void OnLayerStackChanged(object sender, RoutedEventArgs e)
        {
            // EndUpdate is queued at Loaded priority instead of being called at once. The columns
            // stay frozen until the dispatcher has run pending layout and render work, which has
            // higher priority.
            this.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(EndUpdating));
        }

        private void OnLayerStackChange(object sender, RoutedEventArgs e)
        {            
            (AssociatedObject as TableView)?.Grid?.Columns.BeginUpdate();
        }

        private void EndUpdating()
        {
            (AssociatedObject as TableView)?.Grid?.Columns.EndUpdate();
        }
        
    }
}
