/*
 * Describes how the component is hosted when it runs out of process. Assemblies are resolved from
 * the folder of the executing assembly, and per-user data goes under the roaming application-data
 * folder, in a subfolder named after ComponentId.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Melnotro.Infrastructure.AppDomains;
using Melnotro.Infrastructure.Components.Hosting;

namespace Melnotro.LayerStackManager.Implementation
{
    [SuppressMessage("ReSharper", "InconsistentNaming", Justification = "Just because")]
    class StandaloneHostingProvider : IComponentHostingProvider
    {
        public StandaloneHostingProvider()
        {
            AssemblyResolver = new AssemblyResolver(
                System.IO.Path.GetDirectoryName(
                    System.Reflection.Assembly.GetExecutingAssembly().Location
                )
            );

            // Per-user data lives under ApplicationData, e.g.
            // "...\\AppData\\Roaming\\Melnotro\\LayerStackManager".
            UserDataLocation = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Melnotro\\" + ComponentId);
        }

        /// <summary>
        /// Releases the resolver created in the constructor, which this provider owns.
        /// </summary>
        public void Dispose()
        {
            AssemblyResolver.Dispose();
        }

        public string ComponentId => "LayerStackManager";

        public ComponentHostingMode HostingMode => ComponentHostingMode.OutOfProcess;

        public IAssemblyResolver AssemblyResolver { get; }

        public string UserDataLocation { get; }
    }
}
