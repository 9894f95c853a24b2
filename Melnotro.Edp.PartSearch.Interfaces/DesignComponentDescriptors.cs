using System.Collections.Generic;

namespace Melnotro.Edp.PartSearch.Interfaces.SupplyChain
{
    /// <summary>
    /// A component of a design whose supply chain is looked up.
    /// </summary>
    public abstract class DesignComponentDescriptorBase
    {
    }

    /// <summary>
    /// A design component that is not in a vault; its supplier parameters ("Supplier 1",
    /// "Supplier Part Number 1", ...) name its parts.
    /// </summary>
    public class UnmanagedDesignComponentDescriptor : DesignComponentDescriptorBase
    {
        public IDictionary<string, string> Parameters { get; set; }
    }
}
