/*
 * Mutable entity record holding its id, type id, revision stamp and a writable property bag; the
 * interface view exposes that same dictionary read-only.
 */
using System;
using System.Collections.Generic;

namespace Melnotro.ExtensibleLibraries
{
	public class EntityDefinition : IEntityDefinition
	{
		public Guid Id { get; set; }

		public Guid TypeId { get; set; }

		public Guid RevisionId { get; set; }

		public DateTime RevisionDate { get; set; }

		public Dictionary<string, object> Properties { get; } = new Dictionary<string, object>();

		IReadOnlyDictionary<string, object> IEntityDefinition.Properties => Properties;

	}
}
