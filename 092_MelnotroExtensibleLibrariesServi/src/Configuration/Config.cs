/*
 * Registers services into a dependency-injection container through three static methods, each
 * making its registrations inside a single Configure call. Two serializer implementations share
 * one interface and are told apart by name, while the mapper and validator providers are
 * registered as singletons. The three string fields name the mapping directions between Dto and DC
 * types.
 */
using System.ComponentModel.DataAnnotations;
using Melnotro.ExtensibleLibraries.Service.IO;
using Melnotro.ExtensibleLibraries.Service.Persistence;
using Melnotro.ExtensibleLibraries.Service.Security;
using Melnotro.Infrastructure;
using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.IO;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Security;
using Melnotro.Infrastructure.Transactions;
using Melnotro.Infrastructure.Validation;
using AutoMapper;
using IMapperConfiguration = Melnotro.Infrastructure.Mapping.IMapperConfiguration;

namespace Melnotro.ExtensibleLibraries.Service.Configuration
{
	internal static class Config
	{
		/// <summary>
		/// Fixed names for the three mapping directions: Dto to DC, DC to Dto, and DC to DC.
		/// </summary>
		public static readonly string DtoToDCMapping = "DtoToDCMapping";
		public static readonly string DCToDtoMapping = "DCToDtoMapping";
		public static readonly string DCToDCMapping = "DCToDCMapping";

		public static void ConfigureSerializers(IDIContainer dicontainer)
		{
			dicontainer.Configure(config =>
			{
				// Both registrations use the same interface, so only the string name tells the
				// V1_0 and V1_1 serializers apart when one is resolved.
				config.RegisterType<IDataContextSerializer, DataContextXmlSerializer_V1_0>("DataContextXmlSerializer_V1_0");
				config.RegisterType<IDataContextSerializer, DataContextXmlSerializer_V1_1>("DataContextXmlSerializer_V1_1");
			});
		}

		public static void ConfigureMappers(IDIContainer dicontainer)
		{
			dicontainer.Configure(config =>
			{
				// Singleton lifetime means every resolution of IMapperProvider gets the same
				// SvcMapperProvider instance.
				config.RegisterType<IMapperProvider, SvcMapperProvider>(LifetimePolicy.Singleton);
			});
		}

		public static void ConfigureValidators(IDIContainer dicontainer)
		{
			dicontainer.Configure(config =>
			{
				config.RegisterType<IValidatorProvider, SvcValidatorProvider>(LifetimePolicy.Singleton);
			});
		}
	}
}
