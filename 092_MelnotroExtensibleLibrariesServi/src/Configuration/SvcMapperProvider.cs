/*
 * Builds three separate AutoMapper configurations, each with one profile, and registers each
 * wrapped mapper under its Config key: DTO to data class, data class to DTO, and data class to
 * data class. Only the data-class-to-DTO profile receives the authorization manager.
 */
using Melnotro.Data.Dimensional;
using Melnotro.ExtensibleLibraries.Abstractions;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.ExtensibleLibraries.Service.Security;
using AutoMapper;

namespace Melnotro.ExtensibleLibraries.Service.Configuration
{
	internal class SvcMapperProvider : MapperProvider
	{
		public SvcMapperProvider(IAuthorizationManager authorizationManager)
		{
			RegisterMapper(
				new AutoMapperWrapper(new MapperConfiguration(
						config => config.AddProfile(new DtoToDCMappingProfile())
					)
				),
				Config.DtoToDCMapping
			);

			RegisterMapper(
				new AutoMapperWrapper(new MapperConfiguration(
						config => config.AddProfile(new DCToDtoMappingProfile(authorizationManager))
					)
				),
				Config.DCToDtoMapping
			);

			RegisterMapper(
				new AutoMapperWrapper(new MapperConfiguration(
						config => config.AddProfile(new DCToDCMappingProfile())
					)
				),
				Config.DCToDCMapping
			);
		}
	}
}
