/*
 * Registers two stackup document XML serializer engines in a dependency container supplied by the
 * caller.
 */
using Melnotro.Infrastructure.Composition;
using Melnotro.LayerStackManager.Serialization;
using Melnotro.LayerStackManager.Services;

namespace Melnotro.LayerStackManager.Component.Configuration
{
	/// <summary>
	/// Configurations for data serializers.
	/// </summary>
	public class DataSerializerConfig
	{
		/// <summary>
		/// Setup all the serializers default implementations.
		/// </summary>
		public static void SetupSerializers(IDIContainer container)
		{
			container.Configure(config =>
			                    {
			                    	// Both engines implement the same interface, so each is
			                    	// registered under its own name; this keeps the two
			                    	// registrations apart and lets either be resolved by that
			                    	// name.
			                    	config.RegisterType<IStackupDocumentDataSerializerEngine,
			                    						StackupDocumentXmlSerializer_V1_0>(
			                    						"StackupDocumentXmlSerializer_V1_0");
			                    	config.RegisterType<IStackupDocumentDataSerializerEngine,
														StackupDocumentXmlSerializer_V1_1>(
														"StackupDocumentXmlSerializer_V1_1");
			                    });
		}
	}
}
