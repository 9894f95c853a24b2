using System;
using MELMELIA.IO;
using MELMELIA.Library;

namespace MELMELIA.AppsCommon
{
    /// <summary>
    /// Allows a <see cref="LibraryFile"/> to be saved to disk in the same ways as a a project file
    /// </summary>
    public static class LibraryFileExtensions
    {
        /// <summary>
        /// Copies a file of a library to another file path
        /// </summary>
        /// <param name="fullPathToSaveTo">The full path to save it to</param>
        /// <param name="overwrite">True if it should overwrite</param>
        /// <param name="existingFileUserModified">Whether the file was modified by the user already</param>
        public static void CopyFile(
            this LibraryFile libraryFile,
            string fullPathToSaveTo,
            bool overwrite,
            bool existingFileUserModified = false)
        {
            // Relative paths are rejected because the existence check and the write use the path
            // as given.
            if (!PathUtils.IsAbsolute(fullPathToSaveTo))
            {
                throw new ArgumentException($"Must be absolute path: {fullPathToSaveTo}", nameof(fullPathToSaveTo));
            }
            var contents = libraryFile.Contents;
            IoHelpers.WrapIoExceptions(() =>
            {
                var shouldWrite = true;

                if (System.IO.File.Exists(fullPathToSaveTo))
                {
                    if (overwrite)
                    {
                        // An existing file with the same checksum is left as it is, so an
                        // identical copy is neither backed up nor rewritten.
                        var checksum = Library.LibraryChecksum.Calculate(fullPathToSaveTo);
                        if (!checksum.Equals(libraryFile.CheckSum))
                        {
                            var outfile = IIoContextExtensions.CreateFile(BaseIoContext.Default, fullPathToSaveTo, libraryFile.Type.Convert());

                            var controller = new FileBackupController();
                            // A differing existing file is backed up before being overwritten;
                            // user-modified files get a " (modified)" suffix.
                            controller.BackupFile(outfile, existingFileUserModified ? " (modified)" : "");
                        }
                        else
                        {
                            shouldWrite = false;
                        }
                    }
                    else
                    {
                        // Without overwrite, an existing file is never touched, whatever its
                        // contents.
                        shouldWrite = false;
                    }
                }
                
                if (shouldWrite)
                {
                    System.IO.File.WriteAllBytes(fullPathToSaveTo, contents);
                }
            }, null);
        }

        /// <summary>
        /// Returns the lib file as text
        /// </summary>
        public static string GetText(this LibraryFile libraryFile)
        {
            // Contents are always decoded as UTF-8.
            return System.Text.Encoding.UTF8.GetString(libraryFile.Contents);
        }

        /// <summary>
        /// Converts this <see cref="LibraryFile"/> to an <see cref="MELMELIA.ProjectClasses.IncludedLibraryFile"/>
        /// </summary>
        public static ProjectClasses.IncludedLibraryFile ToIncludedLibraryFile(this LibraryFile file, Version version = null, string checksum = null)
        {
            // Null arguments fall back to the library file's own version and checksum.
            return new ProjectClasses.IncludedLibraryFile(
                file.FileName, version ?? file.Version, checksum ?? file.CheckSum, file.LibraryId);
        }
    }
}
