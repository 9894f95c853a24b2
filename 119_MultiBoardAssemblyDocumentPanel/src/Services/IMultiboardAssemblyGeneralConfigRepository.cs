/*
 * Gives access to the PCB import options store, a reset to defaults and the options form data
 * manager.
 */
using MultiBoardAssembly.DocumentPanel.Models.MultiboardAssemblyConfiguration;
using RT_ClientServerInterface;

namespace MultiBoardAssembly.DocumentPanel.Services
{
    public interface IMultiboardAssemblyGeneralConfigRepository
    {
        IMultiboardAssemblyRepository<PCBImportDataObject> PCBImportOptionsRepository { get; }
        void ResetToDefaults();

        IOptionsFormDataManager GetOptionsFormDataManager();
    }
}
