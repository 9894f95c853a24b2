/*
 * Wraps System.IO file and folder operations behind IFileSystemService so callers work with path
 * strings and get plain results. Paths that may arrive as file URIs go through
 * GetPathWithoutScheme first, and GetChildFolders, GetDrive and GetFolderName rely on that.
 * GetChildFolders and GetFiles return empty sequences instead of throwing for missing, too-long or
 * inaccessible folders. The copy, move, delete and attribute methods catch nothing, so System.IO
 * exceptions reach the caller. DeleteFolder and CopyDirectory are built from the other members:
 * deletion lists and removes files before the folder, and copying rebuilds the tree one level at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using Melnotro.VersionControl.Contracts.Interfaces;
using Melnotro.VersionControl.Contracts.Models;
using Melnotro.VersionControl.Contracts.Models.Helpers;

namespace Melnotro.VersionControl.DomainServices
{
    public class FileSystemService : IFileSystemService
    {
		#region Public Methods

        /// <summary>
        /// Creates every missing folder along the path and returns the absolute path. A folder that
        /// already exists is not an error and also yields its full path.
        /// </summary>
        public string CreateDirectory(string folderPath)
		{
			return Directory.CreateDirectory(folderPath).FullName;
		}

        /// <summary>
        /// File.Create truncates an existing file to zero bytes or creates a new one. Disposing the
        /// returned stream at once releases the handle so later calls can open the file.
        /// </summary>
        public void CreateEmptyFile(string fileName)
        {
		    var fileCreated = File.Create(fileName);
            fileCreated.Dispose(); 
		}

        public void DeleteFile(string fileName)
		{
			File.Delete(fileName);
		}

        /// <summary>
        /// Files are removed through DeleteFile first, including those in subfolders when recursive
        /// is true, so the folder holds no files when Directory.Delete runs. With recursive true,
        /// Directory.Delete then removes the remaining subfolder tree.
        /// </summary>
        public void DeleteFolder(string folderPath, bool recursive)
		{
			var fileNames = GetFiles(folderPath, recursive);
			foreach (var fileName in fileNames)
			{
				DeleteFile(fileName);
			}
			// With recursive false this throws if any subfolder remains.
			Directory.Delete(folderPath, recursive);
		}

        /// <summary>
        /// Accepts a plain path or a file URI: the scheme is stripped and a trailing separator
        /// added before listing. Returns full paths of subfolders, either one level or the whole
        /// tree, and an empty sequence when the folder is missing, the path is too long or access
        /// is denied.
        /// </summary>
        public IEnumerable<string> GetChildFolders(string path, bool recursive)
        {
            try
            {
	            var pathWithoutScheme = GetPathWithoutScheme(path);
                var folderPath = FileHelpers.WithSlash(pathWithoutScheme);
                var searchOption = recursive ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                var directories = Directory.GetDirectories(folderPath, "*", searchOption);
                return directories;
            }
            catch (DirectoryNotFoundException)
            {
                return Enumerable.Empty<string>();
            }
            catch (PathTooLongException)
            {
                return Enumerable.Empty<string>();
            }
            catch (SecurityException)
            {
                return Enumerable.Empty<string>();
            }
            catch (UnauthorizedAccessException)
            {
                return Enumerable.Empty<string>();
            }
		}

        public string GetDrive(string path)
		{
		    var pathWithoutScheme = GetPathWithoutScheme(path);
			return Path.GetPathRoot(pathWithoutScheme);
		}

        public string GetFileName(string path)
		{
			var fileInfo = new FileInfo(path);
			return fileInfo.Name;
		}

        public string GetFolderName(string path)
		{
		    var pathWithoutScheme = GetPathWithoutScheme(path);
			var directory = new DirectoryInfo(pathWithoutScheme);
			return directory.Name;
		}

        /// <summary>
        /// Returns null when the path is already a root, because GetParent returns null there.
        /// Returns String.Empty when DirectoryNotFoundException is raised, so callers must treat
        /// both results as having no parent.
        /// </summary>
        public string GetParentFolder(string path)
		{
            try
            {
                return Directory.GetParent(path)?.FullName;
            }
            catch (DirectoryNotFoundException)
            {
                return String.Empty;
            }
		}

        public string GetPathWithoutScheme(string path)
		{
		    Uri uri;
            if (!Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out uri))
            {
                return path;
            }

            if (uri.IsAbsoluteUri && uri.Scheme != Uri.UriSchemeFile)
            {
                return path;
            }
            return uri.IsAbsoluteUri ? uri.LocalPath : uri.OriginalString;
		}

        public bool IsDirectoryExists(string path)
		{
			return Directory.Exists(path);
		}

        /// <summary>
        /// A relative path reports false here even when that file exists relative to the current
        /// directory.
        /// </summary>
        public bool IsFileExists(string path)
		{
			return Path.IsPathRooted(path) && File.Exists(path);
		}

        public bool IsHiddenPath(string path)
		{
			var directoryInfo = new DirectoryInfo(path);
			return directoryInfo.Attributes.HasFlag(FileAttributes.Hidden);
		}

        public bool IsDirectory(string path)
		{
			var directoryInfo = new DirectoryInfo(path);
			return directoryInfo.Attributes.HasFlag(FileAttributes.Directory);
		}

        /// <summary>
        /// Copies size and last write time from disk into the model. FileInfo.Length throws when no
        /// file exists at FullName.
        /// </summary>
        public void SetFileProperties(FileModel fileModel)
        {
            var fileInfo = new FileInfo(fileModel.FullName);
            fileModel.Size = fileInfo.Length;
            fileModel.DateModified = fileInfo.LastWriteTime;
        }

        /// <summary>
        /// Without allDirectories only the top folder is read, and eagerly, so the four caught
        /// exceptions cover the whole listing. With allDirectories the listing is lazy, so errors
        /// met while walking subfolders surface when the caller iterates, outside this try block.
        /// </summary>
        public IEnumerable<string> GetFiles(string folderPath, bool allDirectories = false)
		{
			folderPath = FileHelpers.WithSlash(folderPath);

            try
            {
                if (allDirectories)
                {
                    return Directory.EnumerateFiles(folderPath, "*.*", SearchOption.AllDirectories);
                }
                
                return Directory.GetFiles(folderPath);
            }
            catch (DirectoryNotFoundException)
            {
                return Enumerable.Empty<string>();
            }
            catch (PathTooLongException)
            {
                return Enumerable.Empty<string>();
            }
            catch (SecurityException)
            {
                return Enumerable.Empty<string>();
            }
            catch (UnauthorizedAccessException)
            {
                return Enumerable.Empty<string>();
            }
        }

        public DateTime GetLastModifiedDate(string path)
		{
			return new FileInfo(path).LastWriteTime;
		}

        /// <summary>
        /// A null subfolder combines to the system temp path itself. Otherwise the subfolder is
        /// created under it when missing, and the combined path is returned.
        /// </summary>
        public string GetTemporaryFolder(string subfolderToCreate = null)
		{
			var systemTempFolder = Path.GetTempPath();

			var tempFolder = Path.Combine(systemTempFolder, subfolderToCreate ?? string.Empty);

			if (!Directory.Exists(tempFolder))
			{
				Directory.CreateDirectory(tempFolder);
			}

			return tempFolder;
		}

        public string GetExtension(string path)
        {
            return Path.GetExtension(path);
        }

	    public void CopyFile(string sourceFilePath, string destinationFilePath, bool overwrite)
        {
            File.Copy(sourceFilePath, destinationFilePath, overwrite);
        }

	    public void FileMove(string oldFilePath, string newFilePath)
	    {
            File.Move(oldFilePath, newFilePath);
	    }

		public FileAttributes GetAttributes(string filePath) 
		{
			return File.GetAttributes(filePath);
		}

		public void SetAttributes(string filePath, params FileAttributes[] attributes)
		{
			foreach (var fileAttribute in attributes)
			{
				File.SetAttributes(filePath, fileAttribute);
			}
		}

		public void SetFileLastWriteTime(string filePath, DateTime time)
		{
			File.SetLastWriteTime(filePath, time);
		}

	    public bool IsReadOnly(string file)
	    {
	        return GetAttributes(file).HasFlag(FileAttributes.ReadOnly);
        }

	    /// <summary>
	    /// Replaces the whole attribute set with the given value rather than merging flags, so
	    /// passing only ReadOnly also clears Hidden, Archive and the rest.
	    /// </summary>
	    public void SetFileAttributes(string file, FileAttributes attributes)
	    {
	        var fileInfo = new FileInfo(file);
	        fileInfo.Attributes = attributes;
        }

        /// <summary>
        /// Copies the files at this level first, overwriting any already at the destination, then
        /// recurses into each subfolder when recursive is true; each call creates its own
        /// destination folder. fileCopied receives the source and destination paths just before
        /// each file is copied, so it also fires for a copy that then fails.
        /// </summary>
        public void CopyDirectory(DirectoryInfo source, string destination, bool recursive = true, Action<string, string> fileCopied = null)
	    {
	        CreateDirectory(destination);

	        foreach (var fileInfo in source.GetFiles())
	        {
	            var filePath = Path.Combine(destination, fileInfo.Name);

	            fileCopied?.Invoke(fileInfo.FullName, filePath);

                CopyFile(fileInfo.FullName, filePath, overwrite: true);
	        }

	        if (recursive)
	        {
	            foreach (var sourceSubDir in source.GetDirectories())
	            {
	                var destinationSudDir = new DirectoryInfo(Path.Combine(destination, sourceSubDir.Name));

	                CopyDirectory(sourceSubDir, destinationSudDir.FullName, recursive: true, fileCopied: fileCopied);
	            }
	        }
        }

		#endregion
    }
}
