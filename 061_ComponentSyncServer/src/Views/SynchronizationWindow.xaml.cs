namespace ComponentSync.Server.Views
{
    /// <summary>
    /// Runs a synchronization now; its DataContext is a SynchronizationViewModel.
    /// </summary>
    public partial class SynchronizationWindow : Melnotro.Controls.Wpf.Window
    {
        public SynchronizationWindow()
        {
            InitializeComponent();
        }
    }
}
