/*
 * Holds one entity: an id fixed at construction, a settable type id, and a revision id and date
 * that DataContext renews on add and update. It also holds a string-keyed property bag.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data;

namespace Melnotro.ExtensibleLibraries.Service
{
    internal class Entity : ObservableObject
    {
        #region Constructor

        public Entity(Guid id)
        {
            Id = id;
            // Created once here with this entity as owner, so the bag's Entity property refers
            // back to it for the entity's whole life.
            Properties = new EntityPropertyCollection(this);
        }

        #endregion

		#region Backing store

		private Guid typeId;

		private Guid revisionId;

		private DateTime revisionDate;

		#endregion

		#region Properties

		public Guid Id { get; }

		public Guid TypeId
		{
			get { return typeId; }
			set { SetAndNotify(ref typeId, value); }
		}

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

		public EntityPropertyCollection Properties { get; }

		#endregion
	}
}
