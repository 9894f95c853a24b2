namespace MELMELIA.Controls.Util
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using MELMELIA.Collections;
    using MELMELIA.Common;

    /// <summary> Represents a library file on a chain. Tracks which packages (if any) are
    ///           using this library. </summary>
    public class LibraryFile
    {
        private readonly MelmeliaFile m_melmeliaFile;
        private readonly List<string> m_packageFiles;

        /// <summary> Creates a library file. Contains a reference to the MelmeliaFile and can keep a track
        ///           of any packages associated with it. </summary>
        /// <param name="melmeliaFile"> Library file object, knows full filepath. </param>
        /// <param name="packageFiles"> Packages associated with this library, can be empty. </param>
        /// <exception cref="ArgumentNullException"> Thrown if melmeliaFile is null. </exception>
        public LibraryFile(MelmeliaFile melmeliaFile, IEnumerable<string> packageFiles)
        {
            // ToList copies the sequence, so later changes to the caller's collection do not reach
            // this object.
            this.m_melmeliaFile = Guard.AgainstNull(melmeliaFile, nameof(melmeliaFile));
            this.m_packageFiles = Guard.AgainstNull(packageFiles, nameof(packageFiles)).ToList();
        }

        public LibraryFile(BaseIoContext projectIoContext, string path, IEnumerable<string> packages)
        {
            Guard.AgainstNull(projectIoContext, nameof(projectIoContext));

            this.m_melmeliaFile = projectIoContext.CreateFile(path, MelmeliaFileType.Library);
            // Unlike the other constructor, a null package list is taken as empty.
            this.m_packageFiles = new List<string>(packages ?? Enumerable.Empty<string>());
        }

        public LibraryFile(MelmeliaFile melmeliaFile) : this(melmeliaFile, Enumerable.Empty<string>())
        {
        }

        public MelmeliaFile MelmeliaFile
        {
            get
            {
                return this.m_melmeliaFile;
            }
        }

        public IEnumerable<string> PackageFiles
        {
            get
            {
                // The live list is returned, so adding or removing a package while a caller
                // enumerates this throws.
                return this.m_packageFiles;
            }
        }

        public void AddPackage(string packageToAdd)
        {
            // Duplicates are kept.
            this.m_packageFiles.Add(packageToAdd);
        }

        public void RemovePackage(string packageToRemove)
        {
            // Removes only the first matching entry and has no effect when the package is absent.
            this.m_packageFiles.Remove(packageToRemove);
        }


        public override string ToString()
        {
            if (this.m_packageFiles.Count == 0)
            {
                return this.m_melmeliaFile.ToString();
            }

            // Package names follow the file in brackets; for example, packages p1 and p2 append "
            // (p1, p2)".
            return String.Format("{0} ({1})", this.m_melmeliaFile, this.m_packageFiles.StringJoin(", "));
        }
    }
}
