using Melnotro.Vcs.Git.Contracts.Interfaces.ViewModels;
using Melnotro.Vcs.Git.Contracts.Interfaces.Views;

// The Git dialogs' windows in their plainest form: a plain dialog window showing the view model
// (DataContext), made when the view is shown.
namespace Melnotro.Vcs.Git.UI.Views
{
    /// <summary>The window a view shows.</summary>
    public class DialogWindow : DialogViewBase
    {
    }

    public abstract class DialogView : IWindow
    {
        public object DataContext { get; set; }

        public bool? ShowDialog()
        {
            return new DialogWindow { DataContext = DataContext }.ShowDialog();
        }
    }

    public class ConnectToView : DialogView, IConnectToView
    {
    }

    public class CredentialViewModel : DialogView, IUserCredentialView
    {
    }

    public class MergeView : DialogView, IMergeView
    {
    }

    public class CreateRepositoryView : DialogView, ICreateRepositoryView
    {
    }

    /// <summary>Shown without blocking while a Git operation runs.</summary>
    public class ProgressMonitorView : DialogView, IProgressMonitorView
    {
        private DialogWindow window;

        public ProgressMonitorView(IProgressMonitorViewModel viewModel)
        {
            DataContext = viewModel;
        }

        public void Show()
        {
            window = new DialogWindow { DataContext = DataContext };
            window.Show();
        }

        public void Close()
        {
            window?.Close();
            window = null;
        }
    }

    /// <summary>The Git page of the preferences.</summary>
    public class GitOptionsControl : System.Windows.Controls.UserControl
    {
    }
}
