/*
 * Defines one model datafile link with read/write location, entity and kind, plus a read-only
 * library identifier kind and library identifier.
 */
using RT_Library;

namespace Melnotro.Sch.Compilation.Adapters
{
    public abstract class ModelDataFileLinkBaseAdapter
    {
        public abstract string GetDatafileLocation();

        public abstract string GetDatafileEntity();

        public abstract string GetDatafileKind();

        public abstract void SetDatafileLocation(string value);

        public abstract void SetDatafileEntity(string value);

        public abstract void SetDatafileKind(string value);

        public abstract TLibIdentifierKind GetDatafileLibIdentifierKind();

        public abstract string GetDatafileLibraryIdentifier();
    }
}
