using System;
using MELMELIA.IO;

namespace MELMELIA.BsdlLibrary
{
    /// <summary>
    /// A BSC cell that is defined in the BSDL file using the custom boundary scan cell syntax, for example:
    /// "1314 (BC_1, P71, controlr, 1, X)"
    /// where the cell is a reference to a boundary scan cell which is declared externally to the BSDL file that references it.
    /// </summary>
    public class CustomCell
    {

        /// <summary>
        /// The raw, custom cell definition string.
        /// </summary>
        public string Definition { get; set; }

        /// <summary>
        /// A reference to the package file that contains the definition of the boundary scan cell referenced by this <see cref="CustomCell"/>.
        /// </summary>
        public MelmeliaFile PackageFile { get; set; }

        /// <summary>
        /// Returns true if this custom cell has a valid package file reference.
        /// </summary>
        public bool HasValidPackageFile
        {
            get
            {
                // A missing package file counts as invalid. The null check runs first, so IsValid
                // is never read on null.
                return PackageFile != null && PackageFile.IsValid;
            }
        }

        /// <summary>
        /// Create a <see cref="CustomCell"/> with the given definition string.
        /// </summary>
        /// <param name="definition">The definition string of this custom cell.</param>
        public CustomCell(string definition)
        {
            Definition = definition;
        }

        public override bool Equals(object obj)
        {
            // Null and non-CustomCell objects become null here and compare unequal.
            return Equals(obj as CustomCell);
        }

        public bool Equals(CustomCell other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Ordinal comparison; two null definitions count as equal.
            if (Definition != other.Definition)
            {
                return false;
            }

            if (!MelmeliaFile.Equals(PackageFile, other.PackageFile))
            {
                return false;
            }

            if (HasValidPackageFile != other.HasValidPackageFile)
            {
                return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            // The hash uses the same three values Equals compares, so equal cells hash alike.
            // Definition and PackageFile are settable, so changing them while the cell sits in a
            // hashed collection makes it unfindable.
            return HashCode.Combine(Definition, PackageFile, HasValidPackageFile);
        }
    }
}
