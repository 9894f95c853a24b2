/*
 * Picks the mapper for a synchronization configuration. A component configuration gets a
 * ComponentMapper, which is given a mapping assistant. A part configuration gets a PartMapper, and
 * any other type throws NotSupportedException.
 */
using System;
using ComponentSync.Core.Configuration;
using LibraryMigrator.Engine.CategoryRecognizer;

namespace ComponentSync.Server.Mapping
{
	internal static class DataMapperFactory
	{
		public static IDataMapper CreateDataMapper(SynchronizationConfiguration configuration, ServiceLocator serviceLocator)
		{
			var componentSyncConfiguration = configuration as ComponentSyncConfiguration;

			if (componentSyncConfiguration != null)
			{
				// The same ServerDataProvider feeds the category recognizer registry, the mapping
				// assistant and the mapper itself.
				var mappingAssistant = new ComponentMappingAssistant(serviceLocator.ServerDataProvider,
					new CategoryRecognizerRegistry(serviceLocator.ServerDataProvider),
					new LibraryMigrator.Engine.ParameterValueConvertor(serviceLocator.ParameterValueConvertorFactory));

				return new ComponentMapper(componentSyncConfiguration, mappingAssistant, serviceLocator.ServerDataProvider);
			}

			if (configuration is PartSyncConfiguration)
				return new PartMapper();

			throw new NotSupportedException($"Not supported type of configuration: {configuration.GetType()}");
		}
	}
}
