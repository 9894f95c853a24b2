// Namespaces the supply chain (029) imports; their types are declared in 031 (GetMelreRen, Merge).
namespace Melnotro.Edp.SupplyChain.PartProviders
{
    internal class NsPlaceholder { }
}

namespace Melnotro.Edp.SupplyChain.PartProviders.Extensions
{
    internal class NsPlaceholder { }
}

namespace Melnotro.Edp.SupplyChain.MelreRen.Dto
{
    /// <summary>
    /// Named by the supply chain's part manager (an alias it does not use).
    /// </summary>
    public class GetBySpnParameters
    {
    }
}
