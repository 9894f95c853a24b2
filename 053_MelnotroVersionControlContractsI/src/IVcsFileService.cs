using System;
using System.Collections.Generic;
using Melnotro.VersionControl.Contracts.Models;

namespace Melnotro.VersionControl.Contracts.Interfaces
{
    /// <summary>
    /// Service that provides Version Control file related handling.
    /// </summary>
    public interface IVcsFileService
    {
        /// <summary>
        /// Gets the list of files models that are out of dates.
        /// </summary>
        /// <param name="folderPath">Path to the folder containing the files.</param>
        /// <param name="hideProjectFilesNotInProject">Indicate if we should display only projects files inside the specified project</param>
        /// <param name="projectPath">Path to the project if hideProjectFilesNotInProject is true.</param>
        /// <returns>List of file models that are out of dates</returns>
        ICollection<FileModel> GetOutdatedFiles(string folderPath, bool hideProjectFilesNotInProject, string projectPath);

        /// <summary>
        /// Gets the list of files models that are being edited.
        /// </summary>
        /// <param name="folderPath">Path to the folder containing the files.</param>
        /// <param name="hideProjectFilesNotInProject">Indicate if we should display only projects files inside the specified project</param>
        /// <param name="projectPath">Path to the project if hideProjectFilesNotInProject is true.</param>
        /// <returns>List of file models that are being edited.</returns>
        ICollection<FileModel> GetChangedFiles(string folderPath, bool hideProjectFilesNotInProject, string projectPath);

        /// <summary>
        /// Gets the list of files models from the given folder path (filtering is done on extensions configuration values).
        /// </summary>
        /// <param name="folderPath">Path to the folder containing the files.</param>
        /// <param name="hideProjectFilesNotInProject">Indicate if we should display only projects files inside the specified project</param>
        /// <param name="projectPath">Path to the project if hideProjectFilesNotInProject is true.</param>
        /// <returns>List of file models from the given folder</returns>
        ICollection<FileModel> GetFiles(string folderPath, bool hideProjectFilesNotInProject, string projectPath);
        
        /// <summary>
        /// Creates the file model from the given file name.
        /// </summary>
        /// <param name="fileName">Path to a file.</param>
        /// <param name="projectPath">Path to the project containing the folder.</param>
        /// <returns>File model</returns>
        FileModel CreateFileModel(string fileName, string projectPath);

        /// <summary>
        /// Rename a file.
        /// </summary>
        /// <param name="newValue">New full path with new name of the file.</param>
        /// <param name="oldValue">Old full path with old name of the file.</param>
        void RenameFile(string newValue, string oldValue);
        
        /// <summary>
        /// Open an object (file) with the model.
        /// </summary>
        /// <param name="fileModel">File model.</param>
        void OpenObject(FileModel fileModel);

        /// <summary>
        /// Deletes the files defined by the given file names.
        /// </summary>
        /// <param name="fileNames">File names of the files to delete</param>
        /// <returns>The list of files that have not been deleted (because of locks)</returns>
        RT_VCSFileNames.IVcsFileNames DeleteFiles(RT_VCSFileNames.IVcsFileNames fileNames);
    }
}
