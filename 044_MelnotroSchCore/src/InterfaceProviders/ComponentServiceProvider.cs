/*
 * Exposes the component service's local libraries through the IComponentServiceProvider interface
 * by forwarding to the static call.
 */
using Melnotro.Edp.Classes.ComponentService;
using Melnotro.Edp.Interfaces.ComponentService;
using Melnotro.Sch.Core.Interfaces.Providers;
using System.Collections.Generic;

namespace Melnotro.Sch.Core.InterfaceProviders
{
    public class ComponentServiceProvider : IComponentServiceProvider
    {
        public IEnumerable<IComponentLibrary> GetLocalLibraries()
        {
            return ComponentService.GetLocalLibraries();
        }
    }
}
