/*
 * Holds one BSDL library file with a changeable list of package file names. The file is either
 * given directly or created from a path as a Bsdl file in an IO context. Each constructor copies
 * the package sequence into its own list, so later changes to the source do not affect it.
 */
using System.Collections.Generic;
using System.Linq;
using MELMELIA.Collections;
using MELMELIA.IO;
using static MELMELIA.Common.Guard;

namespace MELMELIA.AppsCommon.PresentationLayer.Controls.PinMap
{
    /// <summary>
    /// Represents a file in a BSDL library and its associated packages.
    /// </summary>
    public class LibraryFile
    {
        private readonly MelmeliaFile m_melmeliaFile;
        private readonly List<string> m_packageFiles;


        public LibraryFile(MelmeliaFile melmeliaFile, IEnumerable<string> packageFiles)
        {
            m_melmeliaFile = melmeliaFile.AgainstNull(nameof(melmeliaFile));
            m_packageFiles = packageFiles.AgainstNull(nameof(packageFiles)).ToList();
        }


        public LibraryFile(BaseIoContext projectIoContext, string path, IEnumerable<string> packages)
        {
            projectIoContext.AgainstNull(nameof(projectIoContext));

            m_melmeliaFile = ((IIoContext)projectIoContext).CreateFile(path, MelmeliaFileType.Bsdl);
            // A null package sequence gives an empty list here.
            m_packageFiles = new List<string>(packages ?? Enumerable.Empty<string>());
        }


        public LibraryFile(MelmeliaFile melmeliaFile)
            : this(melmeliaFile, Enumerable.Empty<string>())
        {
        }


        public MelmeliaFile MelmeliaFile => m_melmeliaFile;
        public IEnumerable<string> PackageFiles => m_packageFiles;

        public void AddPackage(string packageToAdd)
        {
            m_packageFiles.Add(packageToAdd);
        }

        public void RemovePackage(string packageToRemove)
        {
            // Removes only the first matching name; a name not in the list is ignored.
            m_packageFiles.Remove(packageToRemove);
        }

        public override string ToString()
        {
            // With no packages only the file's own text is shown, without parentheses.
            return m_packageFiles.Count > 0
                       ? $"{m_melmeliaFile} ({m_packageFiles.StringJoin(", ")})"
                       : m_melmeliaFile.ToString();
        }
    }
}
