using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Features;
using Melnotro.LayerStackManager.Implementation.DataModel;
using Melnotro.Infrastructure.Data;

namespace Melnotro.LayerStackManager.Implementation.DataSource
{
    /// <summary>
    /// Root data of a stack document: stackup, custom types, type extensions, enabled features and
    /// revision details.
    /// </summary>
    internal class DocumentDataContext : ObservableObject
    {
        /// <summary>
        /// Gets a value specifying the context's version.
        /// </summary>
        private Version version;

        /// <summary>
        /// Gets a value specifying the source's revision Id.
        /// </summary>
        private Guid revisionId;

        /// <summary>
        /// Gets a value specifying the source's revision date.
        /// </summary>
        private DateTime revisionDate;

        public Stackup Stackup { get; } = new Stackup();
        /// <summary>
        /// Types, extensions and features are keyed by Guid, so each Id can appear at most once per
        /// collection.
        /// </summary>
        public ObservableHashedCollection<Guid, TypeMetadata> Types { get; } = new ObservableHashedCollection<Guid, TypeMetadata>(x => x.Id);
        public ObservableHashedCollection<Guid, TypeExtensionMetadata> TypeExtensions { get; } = new ObservableHashedCollection<Guid, TypeExtensionMetadata>(x => x.Id);

        public ObservableHashedCollection<Guid, IFeatureDescriptor> FeatureSet { get; } = new ObservableHashedCollection<Guid, IFeatureDescriptor>(f => f.Id);

        public DocumentDataContext()
        {
            // This replaces the instance from the property initializer, so two Stackups are
            // created per context.
            Stackup = new Stackup();
            // New contexts always start at the current context version; the setter raises change
            // notification.
            Version = Const.CurrentContextVersion;
        }

        /// <summary>
        /// Gets a value specifying the context's version.
        /// </summary>
        public Version Version
        {
            get { return version; }
            set { SetAndNotify(ref version, value); }
        }

        /// <summary>
        /// Gets a value specifying the source's revision Id.
        /// </summary>
        public Guid RevisionId
        {
            get { return revisionId; }
            set { SetAndNotify(ref revisionId, value); }
        }

        /// <summary>
        /// Gets a value specifying the source's revision date.
        /// </summary>
        public DateTime RevisionDate
        {
            get { return revisionDate; }
            set { SetAndNotify(ref revisionDate, value); }
        }
    }


}
