/*
 * Property metadata declared by one type, keyed by each item's PropertyId, with a reference back
 * to the owning type.
 */
using Melnotro.Infrastructure.Collections;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class TypePropertyCollection : ObservableHashedCollection<PropertyId, PropertyMetadata>
	{
		#region Constructor

		public TypePropertyCollection(TypeMetadata type) : base(x => x.Id)
		{
			Type = type;
		}
		#endregion

		#region Properties

		public TypeMetadata Type { get; }

		#endregion
	}
}
