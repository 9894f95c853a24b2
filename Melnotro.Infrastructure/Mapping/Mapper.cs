using System;
using System.Collections.Generic;

namespace Melnotro.Infrastructure.Mapping
{
    /// <summary>
    /// Maps objects to new or existing objects of other types.
    /// </summary>
    public interface IMapper
    {
        TDestination Map<TDestination>(object source);
        TDestination Map<TSource, TDestination>(TSource source);
        TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
        object Map(object source, Type sourceType, Type destinationType);
        object Map(object source, object destination, Type sourceType, Type destinationType);
    }

    /// <summary>
    /// The setup a mapper is built from.
    /// </summary>
    public interface IMapperConfiguration
    {
    }

    public interface IMapperProvider
    {
        /// <summary>The mapper registered under the name; throws when there is none.</summary>
        IMapper GetMapper(string name);
    }

    /// <summary>
    /// Holds mappers by name.
    /// </summary>
    public class MapperProvider : IMapperProvider
    {
        private readonly Dictionary<string, IMapper> mappers = new Dictionary<string, IMapper>();

        protected void RegisterMapper(IMapper mapper, string name)
        {
            lock (mappers)
                mappers[name ?? string.Empty] = mapper ?? throw new ArgumentNullException(nameof(mapper));
        }

        public IMapper GetMapper(string name)
        {
            lock (mappers)
            {
                if (mappers.TryGetValue(name ?? string.Empty, out var mapper))
                    return mapper;
            }
            throw new KeyNotFoundException($"No mapper is registered as '{name}'.");
        }
    }
}
