/*
 * Shared MEF-exported general configuration panel with one child, a PCB import options view model.
 * The child is built from the notification publisher and the general repository's PCB import
 * options repository, and search is shown.
 */
using System.ComponentModel.Composition;
using MultiBoardAssembly.DocumentPanel.Contracts;
using MultiBoardAssembly.DocumentPanel.Services;
using RT_MBA.Notifications;

namespace MultiBoardAssembly.DocumentPanel.ViewModels.MultiboardAssemblyConfiguration
{
    [Export(typeof(GeneralConfigurationViewModel))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class GeneralConfigurationViewModel : FormPanelViewModel
    {
        public PCBImportOptionsViewModel PCBImportOptionsViewModel { get; }

        [ImportingConstructor]
        public GeneralConfigurationViewModel(IMBA_NotificationPublisher notificationPublisher, [Import] IMultiboardAssemblyGeneralConfigRepository repository)
        {
            this.PCBImportOptionsViewModel = new PCBImportOptionsViewModel(notificationPublisher, repository.PCBImportOptionsRepository);
            // The base constructor ran with an empty params array, so the child is registered here
            // once it exists.
            SetViewModels(new MultiboardViewModelBase[] { PCBImportOptionsViewModel });
            IsSearchVisible = true;
        }
    }
}
