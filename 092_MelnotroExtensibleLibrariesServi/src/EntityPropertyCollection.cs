/*
 * A string-keyed observable dictionary of property values that keeps a reference to the entity
 * passed to its constructor.
 */
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Collections;

namespace Melnotro.ExtensibleLibraries.Service
{
	internal class EntityPropertyCollection : ObservableDictionary<string, object>
	{
		#region Constructor

		public EntityPropertyCollection(Entity entity)
		{
			Entity = entity;
		}

		#endregion

		#region Properties

		public Entity Entity { get; }

		#endregion
	}
}
