/*
 * Describes a component library by its Guid text, its name and its ILibraryData.
 */
using RT_IntegratedLibrary;

namespace Melnotro.Edp.Interfaces.ComponentService
{
    public interface IComponentLibrary
    {
        string Guid { get; }
        string Name { get; }
        ILibraryData LibraryData { get; }
    }
}
