using System.Collections.Generic;
using Melnotro.Dxp.Classes.Wpf;
using Melnotro.Controls.Wpf;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Service that provide Version Control folders and subsfolders handling.
    /// </summary>
    public interface IVcsFolderService
    {
        /// <summary>
        /// Test if the folder or any subfolder is a Project Folder.
        /// Project Folder is defined by < project >/Version Control/version.SVN or version.GIT.
        /// Return true as soon as one is found. False is none is found (searching for all subfolders).
        /// </summary>
        /// <param name="folderPath">Path to the folder that contains the subfolders.</param>
        /// <returns>True if the folder or any subfolder is a project folder</returns>
        bool ContainsAnyProjectFolders(string folderPath);

        /// <summary>
        /// Determines whether the folder lies outside the given project.
        /// </summary>
        /// <param name="folderPath">Path of the folder.</param>
        /// <param name="projectFile">Project file path.</param>
        bool IsFolderOutsideProject(string folderPath, string projectFile);
        
        /// <summary>
        /// Determines whether the folder has at least one subfolder.
        /// </summary>
        /// <param name="folderPath">Path of folder containing potential subfolders.</param>
        /// <param name="includeAll">Include all subfolders in the given folders.</param>
        /// <returns>
        ///   <c>true</c> if the folder contains at least one subfolder otherwise, <c>false</c>.
        /// </returns>
        bool HasSubfolders(string folderPath, bool includeAll);
        
        /// <summary>
        /// List of folders that are under the specified folder. 
        /// </summary>
        /// <param name="folderPath">Path of folder containing potential subfolders.</param>
        /// <param name="includeAll">Include all subfolders in the given folders.</param>
        /// <returns>List of folder models that are direct sub folder to given folder.</returns>
        IList<FolderModel> GetFolders(string folderPath, bool includeAll);

        /// <summary>
        /// Gets information about root folders under project folder.
        /// Contains all VCS folders
        /// Root directory files could be read from project documents
        /// </summary>
        /// <param name="projectPath">Path to the project folder.</param>
        /// <param name="documentPath">Document path.</param>
        /// <returns>List of model information for folders</returns>
        ObservableItemsCollection<FolderModel> GetTopLevelFolders(string projectPath, string documentPath);

        /// <summary>
        /// Gets the top level folders for SVN database libraries.
        /// </summary>
        /// <returns>List of model information for folders</returns>
        ObservableItemsCollection<FolderModel> GetSvnDbLibTopLevelFolders();

        /// <summary>
        /// Renames the folder.
        /// </summary>
        /// <param name="oldFolderPath">The old folder path.</param>
        /// <param name="newFolderPath">The new folder path.</param>
        void RenameFolder(string oldFolderPath, string newFolderPath);

        /// <summary>
        /// Create a new folder
        /// </summary>
        /// <param name="parentFolderPath">Location of the new folder.</param>
        FolderModel NewFolder(string parentFolderPath);

        /// <summary>
        /// Creates the folder model.
        /// </summary>
        /// <param name="folder">Reference instance of the content folder.</param>
        /// <param name="projectFile">Configuration IVcsFile path.</param>
        /// <returns>folder node</returns>
        FolderModel CreateFolderModel(string folder, string projectFile);

        /// <summary>
        /// Updates the folder model.
        /// </summary>
        /// <param name="folder">Information about the specified folder.</param>
        /// <param name="projectFile">Configuration IVcsFile path.</param>
        void UpdateFolderModel(FolderModel folder, string projectFile);
    }
}
