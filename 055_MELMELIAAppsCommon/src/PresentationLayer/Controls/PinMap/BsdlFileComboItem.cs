/*
 * Wraps a library file as a combo box entry whose display text is its project file name compacted
 * to a given number of characters.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.IO;


namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    public class BsdlFileComboItem
    {
        private readonly string m_comboBoxText;
        private readonly LibraryFile m_libraryFile;


        public BsdlFileComboItem(LibraryFile libraryFile, int numChars)
        {
            m_libraryFile = libraryFile;

            m_comboBoxText = PathUtils.Compact(libraryFile.MelmeliaFile.ProjectFileName, numChars);
        }

        public LibraryFile LibraryFile => m_libraryFile;
        public MelmeliaFile MelmeliaFile => m_libraryFile.MelmeliaFile;
        public string FullName => m_libraryFile.MelmeliaFile.GetAbsolutePath();
        /// <summary>
        /// Builds a new list on each read, so callers can change it without altering the wrapped
        /// file's packages.
        /// </summary>
        public List<string> Packages => m_libraryFile.PackageFiles.ToList();

        public override string ToString()
        {
            return m_comboBoxText;
        }
    }
}
