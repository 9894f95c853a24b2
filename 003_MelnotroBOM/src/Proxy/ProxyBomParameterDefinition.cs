/*
 * Read-only proxy over a parameter definition that passes name, type, source and system flag
 * through from the wrapped definition.
 */
using Melnotro.BOM.Schema;

namespace Melnotro.BOM.Proxy
{
    internal class ProxyBomParameterDefinition : IProxyBomParameterDefinition
    {
        private readonly IBomParameterDefinition definition;

        public ProxyBomParameterDefinition(IBomParameterDefinition definition) => this.definition = definition;

        public string GetName() => definition.Name;

        /// <summary>
        /// Hides object.GetType() and returns the parameter's type, not the runtime type of the
        /// proxy.
        /// </summary>
        public BomParameterType GetType() => definition.Type;

        public BomParameterSource GetSource() => definition.Source;

        public bool GetIsSystem() => definition.IsSystem;
    }
}
