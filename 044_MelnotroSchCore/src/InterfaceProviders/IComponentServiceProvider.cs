/*
 * Declares a source that enumerates local component libraries as IComponentLibrary objects.
 */
using System.Collections.Generic;
using Melnotro.Edp.Interfaces.ComponentService;

namespace Melnotro.Sch.Core.InterfaceProviders
{
    public interface IComponentServiceProvider
    {
        IEnumerable<IComponentLibrary> GetLocalLibraries();
    }
}
