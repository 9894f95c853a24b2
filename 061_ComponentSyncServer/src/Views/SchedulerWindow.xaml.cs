/*
 * Code-behind for the scheduler window. It closes with DialogResult true when its
 * SchedulerViewModel raises RequestClose, initializes that view model once the window has loaded,
 * and cancels every popup opening it handles.
 */
using System.Windows;
using ComponentSync.Server.ViewModels;

namespace ComponentSync.Server.Views 
{
    public partial class SchedulerWindow
    {
        public SchedulerWindow()
        {
            InitializeComponent();
            // Subscribing on DataContextChanged catches a view model set after construction, as
            // DialogManager does with its object initializer.
            DataContextChanged += (sender, args) =>
            {
                if (args.NewValue is SchedulerViewModel vm)
                {
                    vm.RequestClose += this.OnClosingRequested;
                }
            };
        }

        private void OnClosingRequested(object sender, System.EventArgs e)
        {
            this.DialogResult = true;
            this.Close();
        }

        #region Event handlers

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            (DataContext as SchedulerViewModel)?.Initialize();
        }

        private void OnPopupOpening(object sender, DevExpress.Xpf.Editors.OpenPopupEventArgs e)
        {
            e.Cancel = true;
        }
        #endregion
    }
}
