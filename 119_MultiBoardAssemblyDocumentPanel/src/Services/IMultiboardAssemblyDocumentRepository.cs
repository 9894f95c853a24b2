/*
 * Groups the per-document option stores: section view options, a sequence of system color stores,
 * and 3D view options, each read and written through IMultiboardAssemblyRepository, plus a reset
 * to defaults and the options form data manager.
 */
using System.Collections.Generic;
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;
using RT_ClientServerInterface;

namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IMultiboardAssemblyDocumentRepository
    {
        IMultiboardAssemblySectionViewRepository SectionViewOptionsRepository { get; }
        IEnumerable<IMultiboardAssemblyRepository<SystemColorDataObject>> SystemColorsRepositories { get; }
        IMultiboardAssemblyRepository<View3DOptionsDataObject> View3DOptionsRepository { get; }
        void ResetToDefaults();

        IOptionsFormDataManager GetOptionsFormDataManager();
    }
}
