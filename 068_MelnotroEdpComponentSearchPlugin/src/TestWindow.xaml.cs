/*
 * WPF window that displays a component search view model by binding it as the window's data
 * context.
 */
using Melnotro.Edp.ComponentSearch.View.ViewModels;

namespace Melnotro.Edp.ComponentSearch.Plugin
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for TestWindow.xaml
    /// </summary>
    public partial class TestWindow : Window
    {
        public TestWindow(ComponentSearchViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
