/*
 * Registers the mapping and validation services for the layer stack manager in a dependency
 * container. ConfigureMappers registers one shared mapper provider, built lazily, whose single
 * AutoMapper mapper is stored under the ApiToModelMapping key. ConfigureValidators registers a
 * validator provider that maps IStackupDocument to StackupDocumentValidator.
 */
using System;

using Melnotro.Infrastructure.Composition;
using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Validation;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.LayerStackManager.Implementation.Validators;

using AutoMapper;

namespace Melnotro.LayerStackManager.Implementation.DataSource.Configuration
{
    static class Config
    {
        /// <summary>
        /// Key under which the AutoMapper mapper is registered; callers use the same string to look
        /// it up.
        /// </summary>
        public static readonly string ApiToModelMapping = "ApiToModelMapping";

        /// <summary>
        /// Created on first use of Value, so every ConfigureMappers call registers this same
        /// provider instance.
        /// </summary>
        static readonly Lazy<MapperProvider> mapperProvider = new Lazy<MapperProvider>();        

        public static void ConfigureMappers(IDIContainer container) =>
            container
                .Configure(config => config
                    .RegisterInstance<IMapperProvider>(mapperProvider.Value));

        /// <summary>
        /// ContainerControlled lifetime gives one ValidatorProvider per container.
        /// </summary>
        public static void ConfigureValidators(IDIContainer container) =>
            container
                .Configure(config => config
                    .RegisterType<IValidatorProvider, ValidatorProvider>(LifetimePolicy.ContainerControlled));
    }

    class MapperProvider : Melnotro.Infrastructure.Mapping.MapperProvider
    {
        public MapperProvider() =>
            RegisterMapper(new AutoMapperWrapper(new MapperConfiguration(
                config => config.AddProfile<ApiToModelMappingProfile>())), Config.ApiToModelMapping);        
    }

    class ValidatorProvider : Melnotro.Infrastructure.Validation.ValidatorProvider
    {
        public ValidatorProvider(IDIContainer dicontaner) : base(dicontaner)
        {
            // Transient lifetime yields a new validator for each request.
            Configure(config => config.RegisterType<IValidator<IStackupDocument>, StackupDocumentValidator>(LifetimePolicy.Transient));
        }
    }
}
