/*
 * Extends the base proxy manager with access to the active BOM options and catalog. Each call
 * wraps the manager's current object in a new proxy.
 */
using Melnotro.BOM;
using Melnotro.BOM.Proxy;

namespace Melnotro.ActiveBOM.Proxy
{
    public sealed class ProxyActiveBomManager : ProxyBomManager, IProxyActiveBomManager
    {
        private readonly IActiveBomManager manager;

        public ProxyActiveBomManager(IActiveBomManager manager) : base(manager)
        {
            this.manager = manager;
        }

        public IProxyActiveBomManagerOptions GetOptions()
        {
            return new ProxyActiveBomManagerOptions(manager.Options);
        }

        public IProxyActiveBomCatalog GetCatalog()
        {
            return new ProxyActiveBomCatalog(manager.Catalog);
        }
    }
}
