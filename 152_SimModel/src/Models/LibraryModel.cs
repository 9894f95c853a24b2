/*
 * Identifies a library, optionally narrowed to one table, and derives its name and identifier from
 * those parts.
 */
using RT_IntegratedLibrary;

namespace SimModel.Models
{
    public class LibraryModel
    {
        public LibraryModel(string name, string path, TLibraryType type, string tableName = null)
        {
            LibraryName = name;
            Path = path;
            TableName = tableName;
            Type = type;
        }

        /// <summary>
        /// With LibraryName "Lib" and TableName "Parts", Name is "Lib - Parts" and
        /// LibraryIdentifier is "Lib/Parts". A null or empty table leaves both as "Lib".
        /// </summary>
        public string Name => !string.IsNullOrEmpty(TableName) ? LibraryName + " - " + TableName : LibraryName;
        public string Path { get; }

        public string LibraryName { get; }

        public string TableName { get; }

        public string LibraryIdentifier => !string.IsNullOrEmpty(TableName) ? LibraryName + "/" + TableName : LibraryName;

        public TLibraryType Type { get; }

        public override string ToString()
        {
            return Name;
        }

        public override bool Equals(object obj)
        {
            if (obj == null || obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LibraryModel)obj);
        }

        /// <summary>
        /// Equal only when the runtime type, library type and identifier all match. The hash uses
        /// the identifier alone, which stays consistent because equal instances share it.
        /// </summary>
        protected bool Equals(LibraryModel other)
        {
            return Type.Equals(other.Type) && string.Equals(LibraryIdentifier, other.LibraryIdentifier);
        }

        public override int GetHashCode()
        {
            return LibraryIdentifier?.GetHashCode() ?? 0;
        }
    }
}
