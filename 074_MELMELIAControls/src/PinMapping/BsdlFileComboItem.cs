/*
 * Wraps a library file as a combo box entry that displays its project file name shortened to a
 * given character count, and exposes the file, its full path and a fresh list of its package
 * files.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Common;
using MELMELIA.Controls.Util;

namespace MELMELIA.Controls.PinMapping {
    public class BsdlFileComboItem {
		string m_comboBoxText;
		LibraryFile m_libraryFile;

		public BsdlFileComboItem(LibraryFile libraryFile, int numChars) {
			m_libraryFile = libraryFile;
			// The display text is computed once here, so ToString keeps showing the old name if
			// the file name changes later.
			m_comboBoxText = PathUtils.Compact(libraryFile.MelmeliaFile.ProjectFileName, numChars);
		}

		public LibraryFile LibraryFile {
			get { return m_libraryFile; } 
		}

		public MelmeliaFile MelmeliaFile {
			get { return m_libraryFile.MelmeliaFile; } 
		}

		public string FullName {
			get { return m_libraryFile.MelmeliaFile.ProjectIoContext.GetFullPath(m_libraryFile.MelmeliaFile.ProjectFileName); } 
		}

		public List<string> Packages {
			get { return m_libraryFile.PackageFiles.ToList(); }
		}

		public override string ToString() {
			return m_comboBoxText;
		}
    }
}
