using Melnotro.Infrastructure.Mapping;
using Melnotro.Infrastructure.Mapping.AutoMapper;
using System;

namespace Melnotro.ExtensibleLibraries.Wpf.Implementation
{
    /// <summary>
    ///     An internal class that define default mapper instance for
    ///     the project.
    /// </summary>
    internal static class EntityGridConfiguration
    {
        #region Singleton api

        /// <summary>
        /// Lazy defaults to thread-safe initialization, so the configuration is built once on first
        /// use even with concurrent callers.
        /// </summary>
        private static Lazy<IMapper> mapper = new Lazy<IMapper>(CreateMapper);
        /// <summary>
        ///     Gets default mapper instance for the project.
        /// </summary>
        public static IMapper Mapper => mapper.Value;
        #endregion


        #region Auxillary API

        private static IMapper CreateMapper()
        {
            // Every mapping the project uses must come from this profile, since the configuration
            // is fixed once created.
            return new AutoMapperWrapper(
               new global::AutoMapper.MapperConfiguration(
                   config =>
                   {
                       // Register the mapping profile.
                       config.AddProfile(new EntityGridMapingProfile());
                   }
               )
           );
        }

        #endregion
    }
}
