/*
 * Extends the component proxy for groups, adding a list wrapper over the group's member components
 * while quantity and parameter access come from the base class.
 */
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    internal sealed class ProxyBomGroup : ProxyBomComponent, IProxyBomGroup
    {
        private readonly IBomGroup group;

        public ProxyBomGroup(IBomGroup group)
          : base(group)
          => this.group = group;

        public IProxyBomComponentList GetComponents() => new ProxyBomComponentList(group.Components);
    }
}
