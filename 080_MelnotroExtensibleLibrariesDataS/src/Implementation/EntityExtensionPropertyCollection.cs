/*
 * Observable property-id-to-value dictionary for one entity extension. DataContext uses the
 * back-reference to find the entity behind a modified collection.
 */
using System;
using Melnotro.Infrastructure.Collections;
using Melnotro.Infrastructure.Extensions;

namespace Melnotro.ExtensibleLibraries.DataSource.Implementation
{	
	internal class EntityExtensionPropertyCollection : ObservableDictionary< PropertyId, Object >
	{
		public EntityExtensionPropertyCollection( EntityExtension entityExtension )
		{
			EntityExtension 		= entityExtension;
		}

        public EntityExtension EntityExtension
		{ get; }    
	} 
}
