/*
 * Builds options pages by looking up a provider registered under a server name and a page name.
 * MEF exports the factory as the page factory and injects the composition service. The constructor
 * stores that service before it registers the primitive-defaults providers, so each provider has
 * its imports satisfied as it is registered.
 */
using System.Collections.Generic;
using Melnotro.Designer.InteractiveProperties.Contracts;
using Melnotro.OptionsPages.Service.Interfaces;
using Melnotro.OptionsPages.Service.Proivider.PrimitiveDefaults;
using RT_ClientServerInterface;

namespace Melnotro.OptionsPages.Service
{
    [System.ComponentModel.Composition.Export(typeof(IOptionsPageFactory))]
    public class OptionsPagesFactory : IOptionsPageFactory
    {
        private readonly IComponentCompositionService componentCompositionService;
        /// <summary>
        /// Two-level lookup from server name to page name to provider; registering the same pair
        /// again replaces the earlier provider.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, IOptionsPageProvider>> pageProviders = new Dictionary<string, Dictionary<string, IOptionsPageProvider>>();

        [System.ComponentModel.Composition.ImportingConstructor]
        public OptionsPagesFactory([System.ComponentModel.Composition.Import] IComponentCompositionService componentCompositionService)
        {
            this.componentCompositionService = componentCompositionService;
            // Must come after the field assignment, since each registration calls the composition
            // service.
            Init();
        }

        public IOptionsPage CreateOptionsPage(string serverName, string optionsPageName, IOptionPageActions optionPageActions)
        {
            // Throws KeyNotFoundException if either name was never registered; no fallback page is
            // built.
            return pageProviders[serverName][optionsPageName].GetPage(optionPageActions);
        }

        private void Init()
        {
            RegisterOptionsPageProvider(new PrimitiveDefaultsOptionsSystemDesignProvider());
            RegisterOptionsPageProvider(new PrimitiveDefaultsOptionsPCBProvider());
            RegisterOptionsPageProvider(new PrimitiveDefaultsOptionsSCHProvider());
            
        }

        private void RegisterOptionsPageProvider(IOptionsPageProvider provider)
        {
            // The inner map is created on the first provider for a server, so later providers for
            // that server share it.
            if (!pageProviders.ContainsKey(provider.ServerName))
            {
                pageProviders[provider.ServerName] = new Dictionary<string, IOptionsPageProvider>();
            }

            pageProviders[provider.ServerName][provider.PageName] = provider;
            // Imports are satisfied once, right after storing, so the provider is ready when a
            // page is requested.
            componentCompositionService.SatisfyImportsOnce(provider);
        }
    }
}
