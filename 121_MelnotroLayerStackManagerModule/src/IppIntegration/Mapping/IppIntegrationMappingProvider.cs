/*
 * Registers one AutoMapper-backed mapper configured with the ViewModelToIPPAdapterProfile rules.
 */
using Melnotro.Infrastructure.Mapping.AutoMapper;
using Melnotro.LayerStackManager.Module.IppIntegration;
using AutoMapper;
using Melnotro.Infrastructure.Mapping;

namespace Melnotro.LayerStackManager.Module.IppIntegration.Mapping
{
    public class IppIntegrationMappingProvider : MapperProvider
    {
        public IppIntegrationMappingProvider()
        {
            // The configuration is built once here, so the profile is fixed for this provider's
            // lifetime.
            RegisterMapper(new AutoMapperWrapper(new MapperConfiguration(config =>
            {
                config.AddProfile(new ViewModelToIPPAdapterProfile());
            })), null);
        }
    }
}
