using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using VaultExplorer.Common.Wpf.ViewModels;

namespace VaultExplorer.Common.Wpf.Views
{
    /// <summary>
    /// Modal wait window: runs the view model's operation when shown, shows its progress and
    /// closes when the operation ends. Closing the window early cancels the operation.
    /// </summary>
    public class PleaseWaitView : Window
    {
        private readonly PleaseWaitViewModel viewModel;
        private bool finished;

        public PleaseWaitView(PleaseWaitViewModel viewModel)
        {
            this.viewModel = viewModel;
            DataContext = viewModel;
            Width = 360;
            SizeToContent = SizeToContent.Height;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var message = new TextBlock { Margin = new Thickness(8), TextWrapping = TextWrapping.Wrap };
            message.SetBinding(TextBlock.TextProperty, new Binding(nameof(PleaseWaitViewModel.ProgressMessage)));
            var progress = new ProgressBar { Height = 16, Margin = new Thickness(8, 0, 8, 8) };
            progress.SetBinding(ProgressBar.ValueProperty, new Binding(nameof(PleaseWaitViewModel.ProgressValue)));
            progress.SetBinding(ProgressBar.MaximumProperty, new Binding(nameof(PleaseWaitViewModel.ProgressMaxValue)));
            var cancel = new Button { Content = "Cancel", IsCancel = true, Width = 80, Margin = new Thickness(8), HorizontalAlignment = HorizontalAlignment.Right };
            cancel.Click += (s, e) => viewModel.Cancel();
            var panel = new StackPanel();
            panel.Children.Add(message);
            panel.Children.Add(progress);
            panel.Children.Add(cancel);
            Content = panel;

            Loaded += OnLoaded;
        }

        private async void OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                await viewModel.Start();
            }
            finally
            {
                finished = true;
                Close();
            }
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            if (!finished)
                viewModel.Cancel();
            base.OnClosing(e);
        }
    }
}
