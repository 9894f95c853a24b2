/*
 * Asks for a directory, returning whether one was chosen through chosenFolder.
 */
namespace Melnotro.Vcs.Git.Contracts.Interfaces.Dialogs
{
    public interface IFileSystemDialog
    {
        bool ChooseDirectory(string title, string initialDirectory, out string chosenFolder);
    }
}
