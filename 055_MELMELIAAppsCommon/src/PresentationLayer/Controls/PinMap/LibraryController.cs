/*
 * Manages one open BSDL library at a time: SetBSDLPath closes any current library and connection,
 * then creates new ones through the factory against the default IO context. Queries such as
 * MatchIdCode, FindFileInLibrary, AddFileToLibrary and AllowEditLibrary need an open library and
 * throw BsdlLibraryException otherwise. FindManufacturerFromIdCode and GetPackagesForFile fall
 * back to "Unknown" or an empty list instead. Close and Dispose release the library before its
 * connection, and m_libPath keeps the last path set even after Close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autofac.Features.OwnedInstances;
using MELMELIA.BsdlLibrary;
using MELMELIA.BsdlLibrary.Ui;
using MELMELIA.Controls;
using MELMELIA.IO;
using static MELMELIA.Common.Guard;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    [Lifetime(Lifetime.Scope)]
    public class LibraryController : ILibraryController, IDisposable
    {
        private readonly IBsdlLibraryFactory m_bsdlLibraryFactory;
        private readonly Lazy<IFileDialogFactory> m_fileDialogFactory;
        private readonly BaseIoContext m_ioContext;
        private IBsdlLibrary m_library;
        private BsdlLibraryConnection m_libraryCnxn;
        private string m_libPath;
        public bool IsOpen => m_library != null;


        public LibraryController(IBsdlLibraryFactory libraryFactory, Lazy<IFileDialogFactory> fileDialogFactory)
        {
            m_bsdlLibraryFactory = libraryFactory;
            m_fileDialogFactory = fileDialogFactory;
            m_ioContext = BaseIoContext.Default;
        }

        /// <summary>
        /// Passing null only closes the current library; GetBSDLPath still returns the previous
        /// path.
        /// </summary>
        public void SetBSDLPath(string libPath)
        {
            //Close the current BSDL library (if any). Do this to allow the library file to be changed.
            Close();

            if (libPath != null)
            {
                m_libraryCnxn = new BsdlLibraryConnection();
                m_library = m_bsdlLibraryFactory.Create(libPath, (RootIoContext)m_ioContext, m_libraryCnxn);
                m_libPath = libPath;
            }
        }

        public string GetBSDLPath()
        {
            return m_libPath;
        }

        /// <summary>
        /// Disposes the library before its connection and nulls each field, so calling it again
        /// does nothing.
        /// </summary>
        public void Close()
        {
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
        /// Returns the chosen file name after creating an empty library there, or null if the
        /// dialog is cancelled; the new library is not opened here.
        /// </summary>
        public string CreateNewFile(IWin32Window parent)
        {
            using (var dlg = m_fileDialogFactory.Value.GetSaveDialog("New BSDL Library File",
                                                                     FileDialogType.BsdlLibrary))
            {
                if (dlg.ShowDialog(parent) == DialogResult.OK)
                {
                    m_bsdlLibraryFactory.CreateNewLibrary(dlg.FileName);
                    return dlg.FileName;
                }

                return null;
            }
        }

        public bool FindFileInLibrary(string fullPath)
        {
            EnsureLibraryIsOpen();
            return m_library.FindFile(fullPath) != null;
        }

        /// <summary>
        /// Returns "Unknown" instead of throwing when no library is open.
        /// </summary>
        public string FindManufacturerFromIdCode(uint idCode)
        {
            if (IsOpen)
            {
                return m_library.GetManufacturer(idCode);
            }

            return "Unknown";
        }

        public IEnumerable<LibraryFile> MatchIdCode(uint idCode)
        {
            EnsureLibraryIsOpen();
            // The library is queried now, but CreateLibraryFile runs for each match only as the
            // result is enumerated.
            return m_library.MatchIdCode(idCode).Select(file => CreateLibraryFile(file));
        }

        public void AddFileToLibrary(string fullPath)
        {
            EnsureLibraryIsOpen();
            // Adds only when a file exists at the stored library path; otherwise the call does
            // nothing.
            if (System.IO.File.Exists(m_libPath))
            {
                m_library.Add(fullPath);
            }
        }


        /// <summary>
        /// A library that is not open, a BsdlLibraryException from the lookup and a file not found
        /// all give an empty list.
        /// </summary>
        public List<string> GetPackagesForFile(string fullPath)
        {
            try
            {
                EnsureLibraryIsOpen();
                var file = m_library.FindFile(fullPath);
                if (file != null)
                {
                    return file.Packages.ToList();
                }
            }
            catch (BsdlLibraryException)
            {
            }

            return new List<string>();
        }

        public void AllowEditLibrary(IWin32Window parentForm)
        {
            EnsureLibraryIsOpen();

            using (var editor = new BsdlLibraryEditor(m_library))
            {
                editor.ShowDialog(parentForm);
            }
        }


        /// <summary>
        /// Package names come from each custom cell's package file and are deduplicated ignoring
        /// case, so "A.bsd" and "a.bsd" give one entry.
        /// </summary>
        LibraryFile CreateLibraryFile(BsdlFile file)
        {
            var packageNames =
                file.CustomCells
                    .Select(c => c.PackageFile.ProjectFileName)
                    .Distinct(StringComparer.OrdinalIgnoreCase);

            return new LibraryFile(m_ioContext, file.File.ProjectFileName, packageNames);
        }

        private void EnsureLibraryIsOpen()
        {
            if (!IsOpen)
            {
                throw new BsdlLibraryException("No BSDL Library defined.");
            }
        }

        #region IDisposable

        private bool m_isDisposed;

        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Close runs only on the first call made with disposing true; the flag is set on every
        /// call.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!m_isDisposed && disposing)
            {
                Close();
            }

            m_isDisposed = true;
        }

        #endregion

    }
}
