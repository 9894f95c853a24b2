/*
 * Declares a modal dialog for browsing library files, limited to the given file types, that
 * reports the file the user chose.
 */
using System.Windows.Forms;
using JetBrains.Annotations;
using MELMELIA.Library;

namespace MELMELIA.DeveloperCommon.PresentationLayer.Dialogs.Interfaces
{
    public interface ILibraryBrowserDialog
    {
        LibraryFile SelectedFile { get; }
        bool AllowSelection { get; set; }
        
        FileType[] TypesToShow { get; set; }
        
        DialogResult ShowDialog(IWin32Window owner);
    }
}
