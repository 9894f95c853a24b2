using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;

namespace VaultExplorer.Common.Interfaces.Services
{
    public interface IComponentCompositionService
    {
        void SatisfyImportsOnce(object part);
        T GetExportedValue<T>();
        /// <summary>The export of the contract, or the default when there is none (or more than one).</summary>
        T TryResolve<T>(string contractName = null);
    }

    /// <summary>
    /// The explorer's MEF container: its own libraries and the plug-in assemblies
    /// ("Plugins.*.dll") beside them in the explorer's folder.
    /// </summary>
    public sealed class ComponentCompositionService : IComponentCompositionService
    {
        public const string PluginsPattern = "Plugins.*.dll";

        private static readonly Lazy<ComponentCompositionService> instance = new Lazy<ComponentCompositionService>(() => new ComponentCompositionService(AppDomain.CurrentDomain.BaseDirectory));
        private readonly CompositionContainer container;

        public ComponentCompositionService(string folder)
        {
            var catalog = new AggregateCatalog();
            foreach (var file in Directory.GetFiles(folder, PluginsPattern).Concat(Directory.GetFiles(folder, "VaultExplorer.*.dll")).OrderBy(f => f, StringComparer.OrdinalIgnoreCase))
            {
                try
                {
                    var assembly = Assembly.LoadFrom(file);
                    // Types that cannot load here (a missing UI library) are skipped, not the whole plug-in.
                    catalog.Catalogs.Add(new TypeCatalog(LoadableTypes(assembly)));
                }
                catch (BadImageFormatException)
                {
                }
                catch (FileLoadException)
                {
                }
            }
            container = new CompositionContainer(catalog, CompositionOptions.DisableSilentRejection);
            container.ComposeExportedValue<IComponentCompositionService>(this);
        }

        public static ComponentCompositionService Instance => instance.Value;

        public CompositionContainer Container => container;

        public void SatisfyImportsOnce(object part)
        {
            container.SatisfyImportsOnce(part);
            (part as IComponentCompositionTarget)?.OnSatisfyImports();
        }

        public T GetExportedValue<T>()
        {
            return container.GetExportedValue<T>();
        }

        public T TryResolve<T>(string contractName = null)
        {
            return contractName == null ? container.GetExportedValueOrDefault<T>() : container.GetExportedValueOrDefault<T>(contractName);
        }

        private static Type[] LoadableTypes(Assembly assembly)
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types.Where(t => t != null).ToArray();
            }
            return types.Where(MembersLoad).ToArray();
        }

        private static bool MembersLoad(Type type)
        {
            try
            {
                const BindingFlags all = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
                // A nested type (an iterator's state) loads only with the type it belongs to.
                return (type.DeclaringType == null || MembersLoad(type.DeclaringType)) && type.GetProperties(all).All(p => p.PropertyType != null) && type.GetFields(all).All(f => f.FieldType != null)
                    && type.GetMethods(all).All(m => m.ReturnType != null && m.GetParameters().All(p => p.ParameterType != null))
                    && type.GetConstructors(all).All(c => c.GetParameters().All(p => p.ParameterType != null));
            }
            catch (TypeLoadException)
            {
                return false;
            }
            catch (FileNotFoundException)
            {
                return false;
            }
        }
    }
}
