// Namespaces the part search (024, 025) imports although nothing of theirs is used.
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.PartDataDescriptors { internal class NsPlaceholder { } }
namespace Melnotro.Edp.PartSearch.Engine.Interfaces.SupplyChain { internal class NsPlaceholder { } }
