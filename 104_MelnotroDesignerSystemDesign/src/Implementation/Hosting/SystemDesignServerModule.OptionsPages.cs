using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using Melnotro.Designer.InteractiveProperties.Contracts;
using RT_ClientServerInterface;

namespace Melnotro.Designer.SystemDesign.Implementation.Hosting
{
    public partial class SystemDesignServerModule
    {
        private const string OptionsPagesServiceAssembly = "Melnotro.OptionsPages.Service";

        private IOptionsPageFactory optionsPageFactory;

        /// <summary>
        /// The WPF options pages are built by the options pages service (its IOptionsPageFactory export), composed over
        /// this module's container so its imports come from here.
        /// </summary>
        private IOptionsPage CreateOptionsPage(string optionsPageName, IOptionPageActions optionPageActions)
        {
            if (optionsPageFactory == null)
            {
                var container = new CompositionContainer(
                    new AssemblyCatalog(Assembly.Load(OptionsPagesServiceAssembly)),
                    ComponentCompositionService.Resolve<ExportProvider>());
                optionsPageFactory = container.GetExportedValue<IOptionsPageFactory>();
            }
            return optionsPageFactory.CreateOptionsPage(ModuleName, optionsPageName, optionPageActions);
        }
    }
}
