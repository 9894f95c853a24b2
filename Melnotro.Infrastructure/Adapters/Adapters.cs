using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Melnotro.Infrastructure.Adapters
{
    public enum AdapterKind
    {
        Default,
        Export,
        ExportFactory,
    }

    /// <summary>Declares that the class adapts objects of the source type to the target type.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AdapterAttribute : Attribute
    {
        public AdapterAttribute(Type sourceType, Type targetType, AdapterKind kind = AdapterKind.Default)
        {
            SourceType = sourceType;
            TargetType = targetType;
            Kind = kind;
        }

        public Type SourceType { get; }
        public Type TargetType { get; }
        public AdapterKind Kind { get; }
    }

    /// <summary>Wraps objects into adapters of other (for example COM-visible) types.</summary>
    public interface IAdapterFactory
    {
        /// <summary>The adapter of the object to TTarget; null for null.</summary>
        TTarget ExportObject<TSource, TTarget>(TSource sourceObject, object resolutionContext = null);
    }

    public interface IAdapterResolver
    {
        /// <summary>The adapter class from the source type to the target type, or null.</summary>
        Type ResolveAdapterType(Type sourceType, Type targetType);
    }

    /// <summary>
    /// Knows the adapter classes registered with it (by their <see cref="AdapterAttribute"/>s). An
    /// adapter for the exact source type is preferred; else one whose source type the object is.
    /// </summary>
    public class DefaultAdapterResolver : IAdapterResolver
    {
        private readonly List<Tuple<AdapterAttribute, Type>> adapters = new List<Tuple<AdapterAttribute, Type>>();

        public void RegisterAdapter(Type adapterType)
        {
            foreach (var attribute in adapterType.GetCustomAttributes(typeof(AdapterAttribute), false).Cast<AdapterAttribute>())
                adapters.Add(Tuple.Create(attribute, adapterType));
        }

        public void RegisterAdapters(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
                RegisterAdapter(type);
        }

        public virtual Type ResolveAdapterType(Type sourceType, Type targetType)
        {
            var candidates = adapters.Where(a => a.Item1.TargetType == targetType).ToList();
            return (candidates.FirstOrDefault(a => a.Item1.SourceType == sourceType)
                    ?? candidates.FirstOrDefault(a => a.Item1.SourceType.IsAssignableFrom(sourceType)))?.Item2;
        }
    }

    /// <summary>
    /// Creates adapters found by the resolver, with the constructor (source, factory, resolution context).
    /// </summary>
    public class AdapterFactory : IAdapterFactory
    {
        private readonly IAdapterResolver resolver;

        public AdapterFactory(IAdapterResolver resolver)
        {
            this.resolver = resolver;
        }

        public TTarget ExportObject<TSource, TTarget>(TSource sourceObject, object resolutionContext = null)
        {
            if (sourceObject == null)
                return default(TTarget);
            if (sourceObject is TTarget already && !(typeof(TTarget) == typeof(object)))
                return already;
            var adapterType = resolver.ResolveAdapterType(typeof(TSource), typeof(TTarget))
                              ?? resolver.ResolveAdapterType(sourceObject.GetType(), typeof(TTarget))
                              ?? throw new InvalidOperationException($"No adapter from {sourceObject.GetType()} to {typeof(TTarget)} is registered.");
            var adapter = Activator.CreateInstance(adapterType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
                new object[] { sourceObject, this, resolutionContext }, null);
            return adapter is IExportAdapter export ? (TTarget)export.TargetObject : (TTarget)adapter;
        }
    }

    public interface IExportAdapter
    {
        object SourceObject { get; }
        object TargetObject { get; }
    }

    /// <summary>
    /// Base of adapters that present a source object as TTarget.
    /// </summary>
    public abstract class ExportAdapterBase<TSource, TTarget> : IExportAdapter
    {
        protected ExportAdapterBase(TSource sourceObject, IAdapterFactory adapterFactory, object resolutionContext = null)
        {
            SourceObject = sourceObject;
            AdapterFactory = adapterFactory;
            ResolutionContext = resolutionContext;
        }

        public TSource SourceObject { get; }
        protected IAdapterFactory AdapterFactory { get; }
        protected object ResolutionContext { get; }

        /// <summary>The object that presents the source (usually the adapter itself).</summary>
        protected abstract TTarget TargetObjectImpl { get; }

        public TTarget TargetObject => TargetObjectImpl;

        /// <summary>The type the source is presented as.</summary>
        protected Type TargetType => typeof(TTarget);

        object IExportAdapter.SourceObject => SourceObject;
        object IExportAdapter.TargetObject => TargetObjectImpl;
    }
}
