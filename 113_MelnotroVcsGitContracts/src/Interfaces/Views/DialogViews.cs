namespace Melnotro.Vcs.Git.Contracts.Interfaces.Views
{
    // The Git dialogs' windows, shown modally with their view model as DataContext.
    public interface IConnectToView : IWindow
    {
    }

    public interface IUserCredentialView : IWindow
    {
    }

    public interface IMergeView : IWindow
    {
    }

    public interface ICreateRepositoryView : IWindow
    {
    }
}

namespace Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs
{
    public interface ICreateRepositoryDialog
    {
        bool ShowDialog();
    }
}
