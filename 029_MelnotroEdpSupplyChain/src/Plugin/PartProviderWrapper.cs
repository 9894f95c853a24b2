/*
 * Exposes a contracts part provider through the COM-visible RT_SupplyChain part provider
 * interface. The GUID, name and enabled state come from the provider, and the options page comes
 * from the separate options object.
 */
using Melnotro.Edp.SupplyChain.Common;
using Melnotro.Edp.SupplyChain.Contracts.PartProviders;
using RT_ClientServerInterface;
using RT_SupplyChain;
using System;
using System.Runtime.InteropServices;

namespace Melnotro.Edp.SupplyChain.Plugin
{
    /// <summary>
    /// ClassInterfaceType.None means COM clients reach this class only through the interfaces it
    /// implements.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class PartProviderWrapper : RT_SupplyChain.IPartProvider
    {
        private readonly Contracts.PartProviders.IPartProvider provider;
        private readonly IPartProviderOptions options;

        /// <summary>
        /// SupplyChainManager passes the same object as both arguments, once typed as the provider
        /// and once as its options.
        /// </summary>
        public PartProviderWrapper(Contracts.PartProviders.IPartProvider provider, IPartProviderOptions options)
        {
            this.provider = provider;
            this.options = options;
        }

        public string GetGUID()
        {
            return provider.ProviderInfo.Guid;
        }

        public string GetName()
        {
            return provider.ProviderInfo.Name;
        }

        public bool GetEnabled()
        {
            return provider.Enabled;
        }

        public IOptionsPage GetOptionsPage()
        {
            return options.GetOptionsPage();
        }
    }
}
