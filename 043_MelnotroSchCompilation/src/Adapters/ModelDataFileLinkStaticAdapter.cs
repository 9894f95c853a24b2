/*
 * Keeps a model datafile link in memory. Location, entity and kind are mutable fields, the library
 * identifier is fixed at construction, and the identifier kind is derived from the current
 * location each time it is requested.
 */
using Melnotro.Sch.DataModel.Utils;
using RT_Library;

namespace Melnotro.Sch.Compilation.Adapters
{
    public class ModelDataFileLinkStaticAdapter:ModelDataFileLinkBaseAdapter
    {
        private readonly string libIdentifier;
        private string datafileLocation;
        private string datafileEntity;
        private string datafileKind;

        /// <summary>
        /// Leaves every field null, including libIdentifier. This differs from the other
        /// constructor, which turns a missing identifier into an empty string. DM_SetDatafileCount
        /// pads with links built this way.
        /// </summary>
        public ModelDataFileLinkStaticAdapter()
        {
        }

        public ModelDataFileLinkStaticAdapter(string location, string entity, string kind, string libIdentifier = null)
        {
            datafileLocation = location;
            datafileEntity = entity;
            datafileKind = kind;
            // A null or omitted identifier is stored as an empty string, so
            // GetDatafileLibraryIdentifier returns null only for instances built with the
            // parameterless constructor.
            this.libIdentifier = libIdentifier ?? string.Empty;
        }

        public override string GetDatafileLocation()
        {
            return datafileLocation;
        }

        public override string GetDatafileEntity()
        {
            return datafileEntity;
        }

        public override string GetDatafileKind()
        {
            return datafileKind;
        }

        public override void SetDatafileLocation(string value)
        {
            datafileLocation = value;
        }

        public override void SetDatafileEntity(string value)
        {
            datafileEntity = value;
        }

        public override void SetDatafileKind(string value)
        {
            datafileKind = value;
        }

        public override TLibIdentifierKind GetDatafileLibIdentifierKind()
        {
            // The kind is recomputed from datafileLocation on every call, so SetDatafileLocation
            // also changes the kind this reports.
            return RtLibraryExt.GetLibIdentifierKindFromIdentifier(datafileLocation);
        }

        public override string GetDatafileLibraryIdentifier()
        {
            return libIdentifier;
        }
    }
}
