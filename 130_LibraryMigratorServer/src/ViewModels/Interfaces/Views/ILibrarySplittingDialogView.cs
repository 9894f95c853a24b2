namespace LibraryMigrator.Server.ViewModels.Interfaces.Views
{
    /// <summary>
    /// The modal dialog that sets up how a library is split.
    /// </summary>
    public interface ILibrarySplittingDialogView : IDialogView
    {
    }
}
