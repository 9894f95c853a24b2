/*
 * Gives COM callers a view over the part manager's providers. A provider can be found by GUID, by
 * index or as the MelreRen provider, and each one found is wrapped in a PartProviderWrapper.
 * Lookups that find nothing return null.
 */
using Melnotro.Edp.SupplyChain.Contracts;
using RT_SupplyChain;
using System.Linq;
using System.Runtime.InteropServices;
using System;

namespace Melnotro.Edp.SupplyChain.Plugin
{
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public class SupplyChainManager : ISupplyChainManager
    {
        private readonly IPartManager partManager;

        public SupplyChainManager(IPartManager partManager)
        {
            this.partManager = partManager;
        }

        public RT_SupplyChain.IPartProvider GetPartProviderByGUID(string guid)
        {
            // GUIDs are compared in the invariant culture, ignoring case, and the first match
            // wins.
            var iPartProvider = partManager.PartProviders.FirstOrDefault(provider =>
                provider.ProviderInfo.Guid.Equals(guid, StringComparison.InvariantCultureIgnoreCase));

            return WrapPartProvider(iPartProvider);
        }

        public int GetPartProvidersCount()
        {
            return partManager.PartProviders.Count();
        }

        public RT_SupplyChain.IPartProvider GetPartProvider(int index)
        {
            // An out-of-range index yields null instead of an exception.
            var provider = partManager.PartProviders.ElementAtOrDefault(index);
            return WrapPartProvider(provider);
        }

        public RT_SupplyChain.IPartProvider GetMelreRen()
        {
            var provider = partManager.GetMelreRen();
            return WrapPartProvider(provider);
        }

        public void SavePreferences()
        {
            partManager.SavePreferences();
        }

        private RT_SupplyChain.IPartProvider WrapPartProvider(Contracts.PartProviders.IPartProvider source)
        {
            if (source == null)
            {
                return null;
            }

            // Every provider handed out must also implement IPartProviderOptions, and one that
            // does not throws ArgumentException.
            if (!(source is Common.IPartProviderOptions options))
            {
                throw new ArgumentException(nameof(source));
            }

            return new PartProviderWrapper(source, options);
        }
    }
}
