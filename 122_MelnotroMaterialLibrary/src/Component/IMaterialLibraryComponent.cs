/*
 * Declares the component's public contract: component, material library and entity UI provider
 * roles, plus import and export of the user library by file, folder or source definition, and a
 * check of whether a file can be imported.
 */
using Melnotro.ExtensibleLibraries;
using Melnotro.ExtensibleLibraries.Wpf;
using Melnotro.Infrastructure.Components;
using Melnotro.Infrastructure.Composition;

namespace Melnotro.MaterialLibrary.Component
{
    public interface IMaterialLibraryComponent : IComponent, IMaterialLibrary, IEntityLibraryUIProvider
    {
        IDIContainer GetLibraryContainer();
        void ImportUserLibraryFromSource(ISourceDefinition source);
        void ImportUserLibraryFromFile(string fileName);
        void ExportUserLibraryToSource(ISourceDefinition destination);
        void ExportUserLibraryToFile(string fileName);
        void ImportUserLibraryFromDirectory(string libraryDirectory);
        bool CanImportLibraryFromFile(string fileName);
    }
}
