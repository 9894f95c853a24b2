// The supply chain (029) imports this namespace; the configuration it reads is Melnotro.Edp.SupplyChain.Afs.Config (030).
namespace Melnotro.Edp.SupplyChain.Common.Config
{
    internal class NsPlaceholder { }
}
