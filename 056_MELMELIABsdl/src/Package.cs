using System;

namespace MELMELIA.Bsdl
{
    /// <summary>
    /// Package file reference.
    /// </summary>
    public struct Package
    {
        /// <summary>
        /// Package file name.
        /// </summary>
        public string FileName { get; }

        /// <summary>
        /// Package file path.
        /// </summary>
        public string Path { get; }

        /// <summary>
        /// Create <see cref="Package"/>.
        /// </summary>
        public Package(string filename)
           : this(filename, null) { }

        /// <summary>
        /// Create <see cref="Package"/>.
        /// </summary>
        public Package(string filename, string path)
        {
            this.FileName = filename;
            this.Path = path;
        }

        /// <summary>
        /// Returns a <see cref="String"/> that represents the Package.
        /// </summary>
        /// <returns>A <see cref="String"/> that represents the Package.</returns>
        public override string ToString()
        {
            // A null path prints the file name alone; otherwise the path follows in parentheses,
            // e.g. "pkg.vhd (lib)".
            if (this.Path != null)
            {
                return this.FileName + " (" + this.Path + ")";
            }
            return this.FileName;
        }
    }
}
