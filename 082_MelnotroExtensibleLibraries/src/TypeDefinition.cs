/*
 * Mutable definition of an extensible type: identity, base type, naming and ordering, the property
 * names used to build entity display names, and its property definitions. Explicit interface
 * members expose read-only views of these same collections, so changes made through the class are
 * visible through the interface.
 */
using System;
using System.Collections.Generic;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Globalization;

namespace Melnotro.ExtensibleLibraries
{
	public class TypeDefinition : ITypeDefinition
	{
		public Guid Id { get; set; }

		public Guid BaseTypeId { get; set; }

		public bool IsAbstract { get; set; }

		public string TypeName { get; set; }

		public LString DisplayName { get; set; }

		public string ActualDisplayName => (string)this.GetActualDisplayName();

		public LString Description { get; set; }

		public int DefaultOrdering { get; set; }

		public List<string> ShortDisplayNameProperties { get; set; } = new List<string>();

		public List<string> DisplayNameProperties { get; set; } = new List<string>();

		/// <summary>
		/// The lambda supplies each definition's PropertyName as its key in the collection.
		/// </summary>
		public HashedCollection<string, IPropertyDefinition> Properties { get; set; } =
			new HashedCollection<string, IPropertyDefinition>(p => p.PropertyName);

		IEnumerable<string> ITypeDefinition.ShortDisplayNameProperties => ShortDisplayNameProperties;

		IEnumerable<string> ITypeDefinition.DisplayNameProperties => DisplayNameProperties;

		IReadOnlyHashedCollection<string, IPropertyDefinition> ITypeDefinition.Properties => Properties;
	}
}
