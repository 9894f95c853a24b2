// Namespaces the first commit imports but whose types are not in it; nothing from them is used.
namespace Rt_Sys { internal class NsPlaceholder { } }
namespace Rt_Ctrl { internal class NsPlaceholder { } }
namespace RT_ContentPlugin { internal class NsPlaceholder { } }
namespace Pcb_Schematic { internal class NsPlaceholder { } }
namespace Melnotro.Edp.UI.Helpers.SCH { internal class NsPlaceholder { } }
namespace SimModel.Models.Properties { internal class NsPlaceholder { } }
namespace SimModel.DataModels.ImplementationsData.OldDXPImplementationsData { internal class NsPlaceholder { } }
