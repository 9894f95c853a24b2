// Namespaces the part search (024, 025) imports although nothing of theirs is used.
namespace Melnotro.Edp.SupplyChain.Contracts.CommonTypes { internal class NsPlaceholder { } }
namespace Melnotro.Edp.SupplyChain.Contracts.Dto.Enum { internal class NsPlaceholder { } }
namespace Melnotro.Edp.SupplyChain.Contracts.PartSearch.Services { internal class NsPlaceholder { } }
