/*
 * Registers two AutoMapper mappers, one built from DtoToModelMappingProfile under
 * Config.DtoToModelMapping and one from ModelToDtoMappingProfile under Config.ModelToDtoMapping.
 * Each direction gets its own configuration, so the maps of one profile are not visible to the
 * other.
 */
using AutoMapper;
using Melnotro.Infrastructure.Mapping.AutoMapper;

namespace Melnotro.LayerStackManager.Implementation.TypeExtensionService.Configuration
{
    internal class MapperProvider : Infrastructure.Mapping.MapperProvider
    {
        public MapperProvider() : base()
        {
            RegisterMapper(new AutoMapperWrapper(new MapperConfiguration(config =>
                            {
                                config.AddProfile<DtoToModelMappingProfile>();
                            })),
                            Config.DtoToModelMapping);

            RegisterMapper(new AutoMapperWrapper(new MapperConfiguration(config =>
                            {
                                config.AddProfile<ModelToDtoMappingProfile>();
                            })),
                            Config.ModelToDtoMapping);
        }

    }
}
