/*
 * Declares an IUnknown-based COM interface that pushes and pops client identifiers. It also checks
 * compilation flags for a set of clients, hands back an object-provider setter per client, and
 * reloads a cache.
 */
namespace RT_Workspace
{   
    using System;
    using System.Runtime.InteropServices;
    
    [Guid("E130832B-174D-4035-9BF7-DD784F04A966"), ComVisible(true), InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IClientsStack 
    {
        void PushClient(TUdmClient argClientId);
        void PopClient(TUdmClient argClientId);
        [return: MarshalAs(UnmanagedType.I1)] bool NewCompilationEnabled();
        /// <summary>
        /// The client set is marshalled with its default layout, so the managed type must match the
        /// native representation.
        /// </summary>
        [return: MarshalAs(UnmanagedType.I1)] bool NewCompilationEnabledOnlyFor(TUdmClientsSet argClients);
        [return: MarshalAs(UnmanagedType.Interface)] IObjectsProviderSetter ObjectProviderFor(TUdmClient argClientId);
        void ReloadCache();
    }
}
