/*
 * Holds the intermediate state used while deserializing into a DataContext. A context object
 * carries the target DataContext and two keyed collections: raw entities, and raw entity
 * extensions. Each raw item records its identity, its revision Id and date, and a list of property
 * name and value pairs that are not yet bound to typed properties.
 */
using System;
using System.Collections.Generic;
using Melnotro.Data.Dimensional;
using Melnotro.Data.Dimensional.Units.Metric;
using Melnotro.ExtensibleLibraries.Utils;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Data.Dimensional.Serialization;
using Melnotro.Infrastructure.Extensions;
using Melnotro.Infrastructure.Serialization;

namespace Melnotro.ExtensibleLibraries.Service.IO
{
	internal class DeserialzationContext
	{
		/// <summary>
		/// Each collection derives its key from the item itself, through the lambda given to
		/// HashedCollection: the entity Guid here, and the EntityExtensionId for extensions.
		/// </summary>
		public HashedCollection<Guid, RawEntity> RawEntities { get; } = new HashedCollection<Guid, RawEntity>(x => x.Id);
		public HashedCollection<EntityExtensionId, RawEntityExtension> RawEntityExtensions { get; } = new HashedCollection<EntityExtensionId, RawEntityExtension>(x => x.Id);

		public DataContext DataContext { get; }

		public DeserialzationContext(DataContext dataContext)
		{
			DataContext = dataContext;
		}
	}

	internal class RawEntityExtension
	{
		public EntityExtensionId Id { get; set; }
		public Guid RevisionId { get; set; }
		public DateTime RevisionDate { get; set; }
		/// <summary>
		/// RawProperties is get-only and initialized inline, so it is never null, and callers add
		/// pairs to it instead of assigning a list.
		/// </summary>
		public List<RawPropertyValue> RawProperties { get; } = new List<RawPropertyValue>();
	}

	internal class RawEntity
	{
		public Guid Id { get; set; }
		public Guid TypeId { get; set; }
		public Guid RevisionId { get; set; }
		public DateTime RevisionDate { get; set; }
		public List<RawPropertyValue> RawProperties { get; } = new List<RawPropertyValue>();
	}

	internal class RawPropertyValue
	{
		public string PropertyName { get; set; }
		/// <summary>
		/// Value is typed as object, so any conversion to the property's metadata type happens
		/// wherever these raw pairs are consumed.
		/// </summary>
		public object Value { get; set; }
	}
}
