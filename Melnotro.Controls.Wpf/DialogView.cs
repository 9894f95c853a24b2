using System.Windows.Controls;
using System.Windows.Data;

namespace Melnotro.Controls.Wpf
{
    /// <summary>A dialog window showing the view of its view model inside a panel of the window.</summary>
    public class DialogView : Window
    {
        public object ViewModel { get; protected set; }

        /// <summary>True from the moment the window starts closing (and was not kept open).</summary>
        public bool IsClosing { get; private set; }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
            IsClosing = !e.Cancel;
        }

        /// <summary>Shows the view model in the panel; WPF picks its view through the data templates.</summary>
        protected void Initialize(object viewModel, Panel contentHost)
        {
            ViewModel = viewModel;
            DataContext = viewModel;
            var presenter = new ContentControl { Focusable = false };
            presenter.SetBinding(ContentControl.ContentProperty, new Binding());
            contentHost.Children.Clear();
            contentHost.Children.Add(presenter);
        }
    }
}
