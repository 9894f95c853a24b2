/*
 * Section view options store that also exposes a sequence of stores for section plane options
 * objects.
 */
using System.Collections.Generic;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;

namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IMultiboardAssemblySectionViewRepository : IMultiboardAssemblyRepository<SectionViewOptionsDataObject>
    {
        IEnumerable<IMultiboardAssemblyRepository<SectionViewPlaneOptionsDataObject>> PlaneRepositories { get; }
    }
}
