/*
 * Exposes a schema component through get and set methods, passing each call to the wrapped
 * component and wrapping the parameters and parent it returns in new proxy objects.
 */
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    internal class ProxyBomComponent : IProxyBomComponent
    {
        private readonly IBomComponent component;

        public ProxyBomComponent(IBomComponent component) => this.component = component;

        public int GetQuantity() => component.Quantity;

        /// <summary>
        /// Each call builds a new wrapper over the component's live parameters.
        /// </summary>
        public IProxyBomParameterDictionary GetParameters() => new ProxyBomParameterDictionary(component.Parameters);

        /// <summary>
        /// A component with no parent gives null, not a proxy.
        /// </summary>
        public IProxyBomComponent GetParent() => component.Parent != null ? new ProxyBomComponent(component.Parent) : null;

        public void SetQuantity(int value) => component.Quantity = value;

        public int GetQuantityForVariant(string name) => component.QuantityForVariant[name];

        public void SetQuantityForVariant(string name, int value) => component.QuantityForVariant[name] = value;
    }
}
