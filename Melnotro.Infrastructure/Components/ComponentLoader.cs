using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.Infrastructure.Components
{
    /// <summary>
    /// Declares a component of the assembly: its id, version, implementing type and the
    /// components it depends on (GUID strings; a leading '?' marks an optional one).
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ComponentDefinitionAttribute : Attribute
    {
        public ComponentDefinitionAttribute(string id, Type componentType)
        {
            Id = id;
            ComponentType = componentType;
        }

        public string Id { get; }
        public Type ComponentType { get; }
        public string Version { get; set; } = "1.0.0.0";
        public string Name { get; set; }
        public string[] Dependencies { get; set; }
        /// <summary>Whether <see cref="IComponentLoader.RestoreDefaultComponentSet"/> loads it.</summary>
        public bool IsDefault { get; set; } = true;
    }

    /// <summary>
    /// What is known of an installed component before it is loaded.
    /// </summary>
    public class ComponentDefinition
    {
        public ComponentId Id { get; set; }
        public string Name { get; set; }
        /// <summary>The assembly file; null when the type is given.</summary>
        public string AssemblyPath { get; set; }
        public string TypeName { get; set; }
        public Type Type { get; set; }
        public IList<KeyValuePair<Guid, bool>> Dependencies { get; } = new List<KeyValuePair<Guid, bool>>();
        public bool IsDefault { get; set; } = true;
        public IAssemblyResolver AssemblyResolver { get; set; }

        /// <summary>The type of the component, loading its assembly when needed.</summary>
        public Type ResolveType()
        {
            if (Type != null)
                return Type;
            var assembly = AssemblyResolver != null ? AssemblyResolver.LoadFrom(AssemblyPath) : Assembly.LoadFrom(AssemblyPath);
            return Type = assembly.GetType(TypeName, true);
        }
    }

    public interface IComponentProvider
    {
        IEnumerable<ComponentDefinition> Definitions { get; }
        ComponentDefinition GetDefinition(Guid id);
    }

    /// <summary>
    /// Finds installed components: by component manifests (*.component XML files:
    /// &lt;Component Id="{guid}" Version="1.0.0.0" Name="..." Assembly="X.dll" Type="Namespace.Class" Default="true"&gt;
    /// with &lt;Dependency Id="{guid}" Optional="true"/&gt; children) and by
    /// <see cref="ComponentDefinitionAttribute"/>s of assemblies.
    /// </summary>
    public class ComponentProvider : IComponentProvider
    {
        private static readonly byte[] AttributeMarker = Encoding.UTF8.GetBytes(nameof(ComponentDefinitionAttribute));
        private readonly Dictionary<Guid, ComponentDefinition> definitions = new Dictionary<Guid, ComponentDefinition>();

        public IEnumerable<ComponentDefinition> Definitions => definitions.Values.ToList();

        public ComponentDefinition GetDefinition(Guid id) => definitions.TryGetValue(id, out var definition) ? definition : null;

        public void Add(ComponentDefinition definition) => definitions[definition.Id.Guid] = definition;

        /// <summary>Adds the components declared by the attributes of the assembly.</summary>
        public void AddFromAssembly(Assembly assembly)
        {
            foreach (var attribute in assembly.GetCustomAttributes(typeof(ComponentDefinitionAttribute), false).Cast<ComponentDefinitionAttribute>())
            {
                var definition = new ComponentDefinition
                {
                    Id = new ComponentId(new Guid(attribute.Id), new Version(attribute.Version)),
                    Name = attribute.Name ?? attribute.ComponentType.Name,
                    Type = attribute.ComponentType,
                    TypeName = attribute.ComponentType.FullName,
                    IsDefault = attribute.IsDefault,
                };
                foreach (var dependency in attribute.Dependencies ?? new string[0])
                {
                    bool optional = dependency.StartsWith("?");
                    definition.Dependencies.Add(new KeyValuePair<Guid, bool>(new Guid(dependency.TrimStart('?')), optional));
                }
                Add(definition);
            }
        }

        /// <summary>
        /// Adds the components of the folder: those of its manifests, and those declared by its
        /// assemblies (only assemblies that mention the declaring attribute are loaded).
        /// </summary>
        public void AddFromDirectory(string directory, IAssemblyResolver assemblyResolver, SearchOption searchOption = SearchOption.TopDirectoryOnly)
        {
            if (!Directory.Exists(directory))
                return;
            foreach (var manifest in Directory.EnumerateFiles(directory, "*.component", searchOption))
            {
                try
                {
                    AddManifest(manifest, assemblyResolver);
                }
                catch (Exception e)
                {
                    Trace.TraceWarning($"Component manifest {manifest} is not valid: {e.Message}");
                }
            }
            foreach (var file in Directory.EnumerateFiles(directory, "*.dll", searchOption))
            {
                try
                {
                    if (!Contains(File.ReadAllBytes(file), AttributeMarker) || file.EndsWith("Melnotro.Infrastructure.dll", StringComparison.OrdinalIgnoreCase))
                        continue;
                    AddFromAssembly(assemblyResolver != null ? assemblyResolver.LoadFrom(file) : Assembly.LoadFrom(file));
                }
                catch (Exception e)
                {
                    Trace.TraceWarning($"Components of {file} cannot be read: {e.Message}");
                }
            }
        }

        private void AddManifest(string file, IAssemblyResolver assemblyResolver)
        {
            var root = XDocument.Load(file).Root;
            var definition = new ComponentDefinition
            {
                Id = new ComponentId(new Guid((string)root.Attribute("Id")), new Version((string)root.Attribute("Version") ?? "1.0.0.0")),
                Name = (string)root.Attribute("Name"),
                AssemblyPath = Path.Combine(Path.GetDirectoryName(file), (string)root.Attribute("Assembly")),
                TypeName = (string)root.Attribute("Type"),
                IsDefault = (bool?)root.Attribute("Default") ?? true,
                AssemblyResolver = assemblyResolver,
            };
            foreach (var dependency in root.Elements("Dependency"))
                definition.Dependencies.Add(new KeyValuePair<Guid, bool>(new Guid((string)dependency.Attribute("Id")), (bool?)dependency.Attribute("Optional") ?? false));
            Add(definition);
        }

        private static bool Contains(byte[] data, byte[] pattern)
        {
            for (int i = 0; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return true;
            }
            return false;
        }
    }

    public interface IComponentLoader
    {
        /// <summary>The component of the id, loaded when needed; null when it is not installed or cannot be loaded.</summary>
        T GetComponent<T>(ComponentId id) where T : class;
        T GetComponent<T>(Guid id) where T : class;
        /// <summary>The loaded components of type T.</summary>
        IEnumerable<T> GetAllComponents<T>() where T : class;
        bool IsComponentLoaded(ComponentId id);
        bool IsComponentLoaded(Guid id);
        /// <summary>Loads every installed default component (with what it depends on).</summary>
        void RestoreDefaultComponentSet();
    }

    /// <summary>
    /// Loads components found by the component provider: creates each with its owner, the
    /// container to create its own container from, and its loaded dependencies.
    /// </summary>
    public class ComponentLoader : IComponentLoader, IDisposable
    {
        private readonly IComponentProvider provider;
        private readonly IDIContainer container;
        private readonly IComponent owner;
        private readonly Dictionary<Guid, IComponent> loaded = new Dictionary<Guid, IComponent>();
        private readonly HashSet<Guid> loading = new HashSet<Guid>();

        public ComponentLoader(IComponentProvider componentProvider, IDIContainer container, IComponent owner = null)
        {
            provider = componentProvider;
            this.container = container;
            this.owner = owner;
        }

        public T GetComponent<T>(ComponentId id) where T : class => GetComponent<T>(id.Guid);

        public T GetComponent<T>(Guid id) where T : class => Load(id) as T;

        public IEnumerable<T> GetAllComponents<T>() where T : class
        {
            lock (loaded)
                return loaded.Values.OfType<T>().ToList();
        }

        public bool IsComponentLoaded(ComponentId id) => IsComponentLoaded(id.Guid);

        public bool IsComponentLoaded(Guid id)
        {
            lock (loaded)
                return loaded.ContainsKey(id);
        }

        public void RestoreDefaultComponentSet()
        {
            foreach (var definition in provider.Definitions.Where(d => d.IsDefault))
                Load(definition.Id.Guid);
        }

        private IComponent Load(Guid id)
        {
            lock (loaded)
            {
                if (loaded.TryGetValue(id, out var component))
                    return component;
            }
            var definition = provider.GetDefinition(id);
            if (definition == null || !loading.Add(id))
                return null;
            try
            {
                var dependencies = new List<IComponent>();
                foreach (var dependency in definition.Dependencies)
                {
                    var loadedDependency = Load(dependency.Key);
                    if (loadedDependency != null)
                        dependencies.Add(loadedDependency);
                    else if (!dependency.Value)
                        return null;
                }
                var type = definition.ResolveType();
                var component = (IComponent)Activator.CreateInstance(type, owner, container, dependencies);
                lock (loaded)
                    loaded[id] = component;
                return component;
            }
            catch (Exception e)
            {
                Trace.TraceError($"Component {definition.Name} {definition.Id} cannot be loaded: {(e as TargetInvocationException)?.InnerException ?? e}");
                return null;
            }
            finally
            {
                loading.Remove(id);
            }
        }

        public void Dispose()
        {
            List<IComponent> components;
            lock (loaded)
            {
                components = loaded.Values.ToList();
                loaded.Clear();
            }
            components.Reverse();
            foreach (var component in components)
                component.Dispose();
        }
    }
}
