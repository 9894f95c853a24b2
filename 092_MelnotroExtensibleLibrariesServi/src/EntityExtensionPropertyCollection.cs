/*
 * A string-keyed observable dictionary of arbitrary values that records, from its constructor, the
 * entity extension it belongs to.
 */
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class EntityExtensionPropertyCollection : ObservableDictionary<string, object>
	{
		#region Constructor

		public EntityExtensionPropertyCollection(EntityExtension entityExtension)
		{
			EntityExtension = entityExtension;
		}

		#endregion

		#region Properties

		public EntityExtension EntityExtension { get; }

		#endregion
	}
}
