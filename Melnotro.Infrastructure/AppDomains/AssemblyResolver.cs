using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melnotro.Infrastructure.AppDomains
{
    /// <summary>
    /// Loads assemblies from a set of folders.
    /// </summary>
    public interface IAssemblyResolver : IDisposable
    {
        IReadOnlyList<string> ProbingPaths { get; }

        /// <summary>Loads the assembly file (and lets its dependencies be found in the probing paths).</summary>
        Assembly LoadFrom(string assemblyPath);

        /// <summary>Finds the assembly of the name in the probing paths, or null.</summary>
        Assembly Resolve(AssemblyName assemblyName);
    }

    /// <summary>
    /// Resolves the assemblies the app domain cannot find by looking for them in the probing
    /// folders, while it is not disposed.
    /// </summary>
    public class AssemblyResolver : IAssemblyResolver, IDisposable
    {
        private readonly List<string> paths;

        public AssemblyResolver(string probingPath)
            : this(new[] { probingPath })
        {
        }

        public AssemblyResolver(params string[] probingPaths)
            : this((IEnumerable<string>)probingPaths)
        {
        }

        public AssemblyResolver(IEnumerable<string> probingPaths)
        {
            paths = probingPaths.Where(p => !string.IsNullOrEmpty(p)).ToList();
            AppDomain.CurrentDomain.AssemblyResolve += OnAssemblyResolve;
        }

        public IReadOnlyList<string> ProbingPaths => paths;

        public Assembly LoadFrom(string assemblyPath)
        {
            var name = AssemblyName.GetAssemblyName(assemblyPath);
            return AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => AssemblyName.ReferenceMatchesDefinition(name, a.GetName()) && a.GetName().Name == name.Name)
                   ?? Assembly.LoadFrom(assemblyPath);
        }

        public Assembly Resolve(AssemblyName assemblyName)
        {
            var loaded = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName.Name);
            if (loaded != null)
                return loaded;
            foreach (var path in paths)
            {
                foreach (var extension in new[] { ".dll", ".exe" })
                {
                    var file = Path.Combine(path, assemblyName.Name + extension);
                    if (File.Exists(file))
                        return Assembly.LoadFrom(file);
                }
            }
            return null;
        }

        private Assembly OnAssemblyResolve(object sender, ResolveEventArgs args) => Resolve(new AssemblyName(args.Name));

        public void Dispose() => AppDomain.CurrentDomain.AssemblyResolve -= OnAssemblyResolve;
    }
}
