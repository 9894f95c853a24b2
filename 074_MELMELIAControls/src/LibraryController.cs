using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autofac;
using MELMELIA.BsdlLibrary;
using MELMELIA.Common;
using MELMELIA.Controls.Util;

namespace MELMELIA.Controls
{
    /// <summary>
    /// Controller to handle associated with controlling a BSDL Library.
    /// This mostly wraps the BsdlLibrary assembl.
    /// </summary>
    [Lifetime(Lifetime.PerLifetimeScope, LifetimeScope.Explicit)]
    public class LibraryController : ILibraryController, IDisposable
    {
        IBsdlLibraryFactory m_bsdlLibraryFactory;
        Lazy<IFileDialogFactory> m_fileDialogFactory;
        readonly BaseIoContext m_ioContext;

        IBsdlLibrary m_library;
        BsdlLibraryConnection m_libraryCnxn;
        string m_libPath;
        bool m_isDisposed;

        /// <summary>
        /// Determines if the library is open or not
        /// </summary>
        public bool IsOpen => m_library != null;

        /// <summary>
        /// Parameterised constructor.  Requires an IBsdlLibraryFactory implementation to provide libraries.
        /// </summary>
        /// <param name="libraryFactory">The factiry to get libraries from</param>
        /// <param name="fileDialogFactory">The factory to get file dialogs from</param>
        public LibraryController(IBsdlLibraryFactory libraryFactory, Lazy<IFileDialogFactory> fileDialogFactory)
        {
            m_bsdlLibraryFactory = libraryFactory;
            m_fileDialogFactory = fileDialogFactory;
            m_ioContext = new BaseIoContext(@"");
        }

        /// <summary>
        /// Sets the path to the library and opens the library.
        /// </summary>
        /// <param name="libPath">The path to the library to open</param>
        public void SetBSDLPath(string libPath)
        {
            // Any previous library and connection are released first, so a null path leaves the
            // controller closed with m_libPath unchanged.
            Close();

            if (libPath == null)
                return;

            m_libraryCnxn = new BsdlLibraryConnection();

            // Both paths come from the same input: a name already ending in the matching extension
            // is kept, otherwise its extension is swapped, so "lib.xjb" gives "lib.xjb" and
            // "lib.bsdllib".
            var oldLibPath = PathUtils.IsFileNameValid(libPath) && PathUtils.HasExtension(libPath, ".xjb")
                ? libPath
                : Path.ChangeExtension(libPath, ".xjb");

            var newLibPath = PathUtils.IsFileNameValid(libPath) && PathUtils.HasExtension(libPath, ".bsdllib")
                ? libPath
                : Path.ChangeExtension(libPath, ".bsdllib");

            // An old-format file is converted only when no new-format file sits beside it, so an
            // existing .bsdllib always wins and is never overwritten.
            if (File.Exists(oldLibPath) && !File.Exists(newLibPath))
            {
                m_library = m_bsdlLibraryFactory.ConvertOldLibrary(newLibPath, oldLibPath, m_ioContext, m_libraryCnxn);
            }
            else
            {
                // The .bsdllib form of the path goes to Create, matching what m_libPath below
                // records.
                m_library = m_bsdlLibraryFactory.Create(newLibPath, m_ioContext, m_libraryCnxn);
            }

            m_libPath = newLibPath;
        }

        /// <summary>
        /// Gets the path to the library currently in use.  Can be null if there is no library set.
        /// </summary>
        /// <returns>The path to the current library file</returns>
        public string GetBSDLPath()
        {
            return m_libPath;
        }

        /// <summary>
        /// Closes the library.
        /// </summary>
        public void Close()
        {
            // The library is disposed before its connection, and both fields are nulled so Close
            // can be called again and IsOpen turns false.
            if (m_library != null)
            {
                m_library.Dispose();
                m_library = null;
            }

            if (m_libraryCnxn != null)
            {
                m_libraryCnxn.Dispose();
                m_libraryCnxn = null;
            }
        }

        /// <summary>
        /// Shows a file dialog to get the name of a new library.  If a new file name is provided then this is passed
        /// to the bsdl library to create a new file
        /// </summary>
        /// <param name="parent">The parent form to anchor the dialog to</param>
        /// <returns>The new file name or null if no file was created</returns>
        public string CreateNewFile(IWin32Window parent)
        {
            // The dialog is disposed whether or not the user confirms; cancelling creates nothing
            // and returns null.
            using (var saveDialog = m_fileDialogFactory.Value.GetSaveDialog("New BSDL Library File", FileDialogType.BSDLLibrary))
            {
                if (saveDialog.ShowDialog(parent) == DialogResult.OK)
                {
                    m_bsdlLibraryFactory.CreateNewLibrary(saveDialog.FileName);
                    return saveDialog.FileName;
                }

                return null;
            }
        }

        /// <summary>
        /// Checks if the provided file is included in the library.
        /// </summary>
        /// <param name="fullPath">The path to the file to check for</param>
        /// <returns>Whether the file is in the library or not (throws if no library set)</returns>
        public bool FindFileInLibrary(string fullPath)
        {
            // A library that is not open is reported by exception, not as false, so callers can
            // tell a missing library from a missing file.
            if (IsOpen)
                return null != m_library.FindFile(fullPath);
            
            throw new BsdlLibraryException("No BSDL Library defined.");   
        }

        /// <summary>
        /// Finds a device manufacturer from the ID code
        /// </summary>
        /// <param name="idCode">The ID to search for</param>
        /// <returns>The manufacturer, or "Unknown" if no library is open</returns>
        public string FindManufacturerFromIdCode(uint idCode)
        {
            // With no library open this returns the text "Unknown" rather than throwing, unlike
            // the other lookups.
            return IsOpen ? m_library.GetManufacturer(idCode) : "Unknown";
        }

        /// <summary>
        /// Finds all the file in the library that match the provided ID Code.
        /// </summary>
        /// <param name="idCode">The ID Code to search for</param>
        /// <returns>The list of LibraryFile objects that match the ID (throws if no library set)</returns>
        public IEnumerable<LibraryFile> MatchIdCode(uint idCode)
        {
            if (!IsOpen)
                throw new BsdlLibraryException("No BSDL Library defined.");
            
            // The projection is lazy, so each LibraryFile is built when the result is enumerated,
            // not here.
            return m_library.MatchIdCode(idCode).Select(file => CreateLibraryFile(file));
        }

        /// <summary>
        /// Adds the file to the library provided a valid library exists.
        /// </summary>
        /// <param name="fullPath">The path of the file to add</param>
        public void AddFileToLibrary(string fullPath)
        {
            if (!IsOpen)
                throw new BsdlLibraryException("No BSDL Library defined.");

            // The add is skipped silently when the library file is not on disk, even though the
            // library is open.
            if (File.Exists(m_libPath))
            {
                m_library.Add(fullPath);
            }
        }

        /// <summary>
        /// Returns the package names of a file in the library, or an empty list when no library is
        /// open, the file is not found or the library throws.
        /// </summary>
        public List<string> GetPackagesForFile(string fullPath)
        {
            try
            {
                if (!IsOpen)
                    throw new BsdlLibraryException("No BSDL Library defined.");

                var file = m_library.FindFile(fullPath);
                if (file != null)
                    return file.Packages.ToList();
            }
            catch (BsdlLibraryException) { }

            return new List<string>();
        }

        /// <summary>
        /// Opens a dialog to allow the user to manually edit the BSDL library they have selected.
        /// </summary>
        /// <param name="parentForm">The parent of the dialog</param>
        public void AllowEditLibrary(IWin32Window parentForm)
        {
            if (!IsOpen) 
                throw new BsdlLibraryException("No BSDL Library defined.");

            using (var editor = new BsdlLibraryEditor(m_library))
            {
                editor.ShowDialog(parentForm);
            }
        }

        /// <summary>
        /// Creates a district library file from a bsdl file, discovering all the packages that the bsdl file depends on
        /// in the process
        /// </summary>
        /// <param name="file">The bsdl library file to turn into a library file</param>
        /// <returns>The library file based on the bsdl file</returns>
        private LibraryFile CreateLibraryFile(BsdlFile file)
        {
            // Package names are compared without case, so the same package named by two cells with
            // different casing is listed once.
            var packages = file.CustomCells.Select(c => c.PackageFile.ProjectFileName)
                .Distinct(StringComparer.OrdinalIgnoreCase);

            return new LibraryFile(m_ioContext, file.File.ProjectFileName, packages);
        }

        /// <inheritdoc />
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Protected dispose method called by the public Dispose method to close the library and dispose of the
        /// IO context.
        /// </summary>
        /// <param name="disposing">Flag to tell the method whether managed components should be disposed</param>
        protected virtual void Dispose(bool disposing)
        {
            // The non-short-circuit & evaluates both flags; either way the object is marked
            // disposed afterwards.
            if (!m_isDisposed & disposing)
            {
                Close();
                // The IO context is created in the constructor and owned here, so it is released
                // only on full disposal, not on Close.
                m_ioContext?.Dispose();
            }

            m_isDisposed = true;
        }
    }
}
