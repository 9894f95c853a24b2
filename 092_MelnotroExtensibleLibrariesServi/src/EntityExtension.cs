/*
 * Holds one entity extension: an EntityExtensionId fixed at construction and a revision id and
 * date that DataContext renews on add and update. It also holds a string-keyed property bag
 * created with this extension as its owner.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;

namespace Melnotro.ExtensibleLibraries.Service
{
    internal class EntityExtension : ObservableObject
    {
		#region Backing store

		private Guid revisionId;

        private DateTime revisionDate;

        #endregion

        #region Constructor

        /// <summary>
        /// Unlike Entity, no type id is kept; the id value alone identifies the extension.
        /// </summary>
        public EntityExtension(EntityExtensionId id)
        {
            Id = id;
            Properties = new EntityExtensionPropertyCollection(this);
        }

        #endregion

        #region Properties

        public EntityExtensionId Id { get; }

        public Guid RevisionId
        {
            get { return revisionId; }
            set { SetAndNotify(ref revisionId, value); }
        }

        public DateTime RevisionDate
        {
            get { return revisionDate; }
            set { SetAndNotify(ref revisionDate, value); }
        }

        public EntityExtensionPropertyCollection Properties { get; }

        #endregion
    }
}
