/*
 * Hosts the view model's browser form inside this WPF control's Host element and starts navigation
 * to the project history page the first time the control is loaded.
 */
using System.Windows;
using System.Windows.Controls;
using DXP;

namespace ProjectHistory
{
    public partial class BrowserView : UserControl
    {
        private bool initialized;
        public BrowserView(BrowserViewModel browserViewModel)
        {
            InitializeComponent();
            DataContext = browserViewModel;
            var component = new ExternalFormComponent(Host.Child);
            component.SetExternalForm((IExternalForm) browserViewModel.Browser);

            Loaded += OnLoaded;
        }

        public BrowserViewModel ViewModel => (BrowserViewModel) DataContext;

        private void OnLoaded(object argSender, RoutedEventArgs e)
        {
            // Loaded can fire again whenever the control is re-added to a visual tree, so the flag
            // keeps navigation to a single run.
            if (initialized)
            {
                return;
            }

            initialized = true;
            ViewModel.NavigateToProjectHistoryCommand.Execute(null);
        }
    }
}
