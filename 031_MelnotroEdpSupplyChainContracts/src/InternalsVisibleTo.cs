using System.Runtime.CompilerServices;

// The supply chain plug-in (029) passes the host's vault and portal notifications to SupplyChainEntry.
[assembly: InternalsVisibleTo("Melnotro.Edp.SupplyChain")]
