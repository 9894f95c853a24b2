/*
 * Property metadata for one type extension, keyed by each item's PropertyId through the base key
 * selector, with a reference to the owning extension.
 */
using Melnotro.Infrastructure.Collections;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class TypeExtensionPropertyCollection : ObservableHashedCollection<PropertyId, PropertyMetadata>
	{
		#region Constructor

		public TypeExtensionPropertyCollection(TypeExtensionMetadata typeExtension) : base(x => x.Id)
		{
			TypeExtension = typeExtension;
		}
		#endregion

		#region Properties

		public TypeExtensionMetadata TypeExtension { get; }

		#endregion
	}
}
