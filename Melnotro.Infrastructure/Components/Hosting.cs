using System;
using Melnotro.Infrastructure.AppDomains;

namespace Melnotro.Infrastructure.Components.Hosting
{
    public enum ComponentHostingMode
    {
        InProcess,
        /// <summary>In the host's process and app domain (a plug-in of the host).</summary>
        Local,
        IsolatedAppDomain,
        OutOfProcess,
    }

    /// <summary>
    /// What a host gives the components it runs: where their assemblies and user data are.
    /// </summary>
    public interface IComponentHostingProvider : IDisposable
    {
        string ComponentId { get; }
        ComponentHostingMode HostingMode { get; }
        IAssemblyResolver AssemblyResolver { get; }
        string UserDataLocation { get; }
    }
}
