using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Melnotro.Infrastructure.IO
{
    /// <summary>
    /// URIs of the resources embedded in assemblies ("res://AssemblyName/Resource.Name"), and
    /// streams of the resources and of files.
    /// </summary>
    public static class ResourceUriHelper
    {
        public const string ResourceScheme = "res";

        public static Uri CreateAltPackResourceUri(Type typeInAssembly, string resourceName) =>
            CreateAltPackResourceUri(typeInAssembly.Assembly, resourceName);

        public static Uri CreateAltPackResourceUri(Assembly assembly, string resourceName) =>
            new Uri($"{ResourceScheme}://{Uri.EscapeDataString(assembly.GetName().Name)}/{Uri.EscapeDataString(resourceName)}");

        /// <summary>
        /// Opens the resource of the URI: an embedded resource of a loaded (or loadable)
        /// assembly, or a file. Throws when it is missing.
        /// </summary>
        public static Stream GetResourceStream(this Uri uri)
        {
            if (uri == null)
                throw new ArgumentNullException(nameof(uri));
            if (uri.IsAbsoluteUri && uri.Scheme == ResourceScheme)
            {
                var assemblyName = Uri.UnescapeDataString(uri.Host);
                var resourceName = Uri.UnescapeDataString(uri.AbsolutePath.TrimStart('/'));
                var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => string.Equals(a.GetName().Name, assemblyName, StringComparison.OrdinalIgnoreCase))
                               ?? Assembly.Load(new AssemblyName(assemblyName));
                var name = assembly.GetManifestResourceNames().FirstOrDefault(n => n == resourceName)
                           ?? assembly.GetManifestResourceNames().FirstOrDefault(n => string.Equals(n, resourceName, StringComparison.OrdinalIgnoreCase));
                return (name == null ? null : assembly.GetManifestResourceStream(name))
                       ?? throw new FileNotFoundException($"Resource '{resourceName}' is not in assembly '{assemblyName}'.", resourceName);
            }
            if (!uri.IsAbsoluteUri || uri.IsFile)
                return File.OpenRead(uri.IsAbsoluteUri ? uri.LocalPath : uri.OriginalString);
            throw new NotSupportedException($"Resources of '{uri.Scheme}' URIs cannot be read.");
        }
    }
}
