using System;
using System.Collections.Generic;
using System.Windows.Forms;

using MELMELIA.Bsdl;
using MELMELIA.Controls.Util;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Disposable, so whoever owns an instance must dispose it when finished.
    /// </summary>
    public interface ILibraryController : IDisposable
    {
        /// <summary>
        /// Check if the library of files is open or not
        /// </summary>
        bool IsOpen { get; }

        /// <summary>
        /// Create a new empty library and set it as the default library
        /// </summary>
        string CreateNewFile(IWin32Window parent);

        /// <summary>
        /// Checks whether the given filename/path has already been added to the library
        /// </summary>
        /// <param name="fullPath">The full path to the file to check for in the library</param>
        /// <returns>true if the file has already been added to the library</returns>    
        bool FindFileInLibrary(string fullPath);

        /// <summary>
        /// Find the manufacturer based on an id code
        /// </summary>
        /// <param name="idCode">The idcode to lookup</param>
        /// <returns>The name of the manufacturer of the found file, null otherwise</returns>
        string FindManufacturerFromIdCode(uint idCode);

        /// <summary>
        /// Method used to get all of the files in the library that match on a device id
        /// </summary>
        /// <param name="idCode">The idcode to use to find matches</param>
        /// <returns>The LibraryFile object for those files that matched</returns>
        IEnumerable<LibraryFile> MatchIdCode(uint idCode);

        /// <summary>
        /// Add a file to the existing library
        /// </summary>
        /// <param name="fullPath">The full path to the file to add to the library</param>
        void AddFileToLibrary(string fullPath);

        /// <summary>
        /// Get all of the available packages for a file
        /// </summary>
        /// <param name="fullPath">The full path to the file</param>
        /// <returns>A list of all of the packages available</returns>
        List<string> GetPackagesForFile(string fullPath);

        /// <summary>
        /// Set the BSDL path for BSDL files to be added to the library
        /// </summary>
        /// <param name="libPath">the path to the library</param>
        void SetBSDLPath(string libPath);

        /// <summary>
        /// Get the BSDL path for BSDL files to be added to the library
        /// </summary>
        /// <returns>The BSDL path to use</returns>
        string GetBSDLPath();

        /// <summary>
        /// Allow the user to edit the library by opening the standard windows file open dialog based on the settings in the current library
        /// </summary>
        /// <param name="parentForm">The parent form that will own the window</param>
        void AllowEditLibrary(IWin32Window parentForm);
    }
}
