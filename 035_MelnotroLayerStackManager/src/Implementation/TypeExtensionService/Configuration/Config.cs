/*
 * Holds the names of the two mapper configurations and one process-wide MapperProvider, created
 * lazily with its default constructor on first access.
 */
using System;

namespace Melnotro.LayerStackManager.Implementation.TypeExtensionService.Configuration
{
    static class Config
    {
        public static readonly string DtoToModelMapping = "DtoToModelMapping";
        public static readonly string ModelToDtoMapping = "ModelToDtoMapping";

        private static readonly Lazy<MapperProvider> mapperProvider = new Lazy<MapperProvider>();
        public static MapperProvider MapperProvider => mapperProvider.Value;
    }
}
