// Namespaces that files of this part import but whose types they do not use.
namespace Rt_Sys { }
namespace Rt_Ctrl { }
namespace RT_ContentPlugin { }
namespace Pcb_Schematic { }
namespace Melnotro.Edp.UI.Helpers.SCH { }
namespace SimModel.Models.Properties { }
namespace SimModel.DataModels.ImplementationsData.OldDXPImplementationsData { }
