using System;
using System.Linq;
using System.Reflection;

namespace Melnotro.Infrastructure.Mapping.AutoMapper
{
    /// <summary>
    /// An <see cref="IMapper"/> that maps by an AutoMapper configuration.
    /// </summary>
    public class AutoMapperWrapper : IMapper
    {
        private readonly global::AutoMapper.IMapper mapper;

        public AutoMapperWrapper(global::AutoMapper.IConfigurationProvider configuration)
        {
            Configuration = configuration;
            mapper = configuration.CreateMapper();
        }

        public global::AutoMapper.IConfigurationProvider Configuration { get; }

        public TDestination Map<TDestination>(object source) => mapper.Map<TDestination>(source);
        public TDestination Map<TSource, TDestination>(TSource source) => mapper.Map<TSource, TDestination>(source);
        public TDestination Map<TSource, TDestination>(TSource source, TDestination destination) => mapper.Map(source, destination);
        public object Map(object source, Type sourceType, Type destinationType) => mapper.Map(source, sourceType, destinationType);
        public object Map(object source, object destination, Type sourceType, Type destinationType) => mapper.Map(source, destination, sourceType, destinationType);
    }

    public static class MappingExpressionExtensions
    {
        /// <summary>
        /// Leaves out the destination members that no mapping should write: indexers and the
        /// members that the infrastructure types (such as ObservableObject) declare.
        /// </summary>
        public static global::AutoMapper.IMappingExpression<TSource, TDestination> IgnoreWellKnown<TSource, TDestination>(
            this global::AutoMapper.IMappingExpression<TSource, TDestination> expression)
        {
            var infrastructure = typeof(MappingExpressionExtensions).Assembly;
            foreach (var property in typeof(TDestination).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.GetIndexParameters().Length > 0 || property.DeclaringType?.Assembly == infrastructure)
                    expression.ForMember(property.Name, option => option.Ignore());
            }
            return expression;
        }
    }
}
