using System.Collections.Generic;
using System.Windows.Forms;
using MELMELIA.PinMap;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Disposable, so whoever creates the controller disposes it when the library is no longer
    /// needed.
    /// </summary>
    public interface ILibraryController : System.IDisposable
    {
        bool IsOpen { get; }
        /// <summary>
        /// Returns the new file's path.
        /// </summary>
        string CreateNewFile(IWin32Window parent);
        bool FindFileInLibrary(string fullPath);
        /// <summary>
        /// Id codes are 32-bit unsigned values, taken as uint.
        /// </summary>
        string FindManufacturerFromIdCode(uint idCode);
        /// <summary>
        /// Can return more than one library file for the same id code.
        /// </summary>
        IEnumerable<LibraryFile> MatchIdCode(uint idCode);
        void AddFileToLibrary(string fullPath);
        List<string> GetPackagesForFile(string fullPath);
        void SetBSDLPath(string libPath);
        string GetBSDLPath();

        /// <summary>
        /// Opens up the library file editing dialog
        /// </summary>
        /// <param name="parentForm">Used as the parent for the library editing screen.</param>
        /// <remarks>Use null for parentForm to display on top of all other windows.</remarks>
        void AllowEditLibrary(IWin32Window parentForm);
    }
}
