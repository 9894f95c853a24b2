/*
 * Observable property-id-to-value dictionary that keeps its owning entity, so DataContext can tell
 * which entity a modified collection belongs to.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{	
	internal class EntityPropertyCollection : ObservableDictionary< PropertyId, Object >
	{
		public EntityPropertyCollection( Entity entity )
		{
			Entity 			= entity;
		}

        public Entity Entity
		{ get; }    
	} 
}
