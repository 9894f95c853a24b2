/*
 * Code-behind that tells its base which view model type to create and hands over the Helix
 * Viewport as a constructor override. It forwards the loaded event and the window close to that
 * view model.
 */
using System.Windows;
using HelixToolkit.Wpf;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Wpf;
using Melnotro.LayerStackManager.Visualization.UI.ViewModel;

namespace Melnotro.LayerStackManager.Visualization.UI.View
{
    public partial class LayerStackVisualizerView
    {
        public LayerStackVisualizerView()
        {
            InitializeComponent();
            ExpectedVMType = typeof(LayerStackVisualizerViewModel);
            // This is set after InitializeComponent because Viewport is a XAML-named element that
            // is only assigned there.
            VMCtorParameterOverrides = new CtorParameterOverride[]
            {
                new CtorParameterOverride("helixViewport", Viewport)
            };
        }

        /// <summary>
        /// A direct cast, so a DataContext of another type throws instead of giving null.
        /// </summary>
        public LayerStackVisualizerViewModel ViewModel => (LayerStackVisualizerViewModel)DataContext;

        public void OnWindowClosed()
        {
            ViewModel.OnWindowClosed();
        }

        private void View_Loaded(object sender, RoutedEventArgs e)
        {
            ViewModel.OnViewLoaded();
        }
    }
}
