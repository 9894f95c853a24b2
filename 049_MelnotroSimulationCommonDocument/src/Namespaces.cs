// Namespaces the code imports whose types are not in the code base; nothing from them is used.
namespace Melnotro.Simulation.Common.DocumentViews.Controls { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Controls.Messages { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Controls.Results { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Helpers { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Managers { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.EquationWizard { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Results.Load { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Results.Save { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Results.Save.Xml { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Models.Analysis.Settings.ManageConfigurations { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.Presenters.Results { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.SimulationFacade { internal class NsPlaceholder { } }
namespace Melnotro.Simulation.Common.DocumentViews.SimulationFacade.Interfaces { internal class NsPlaceholder { } }
namespace RT_NET_Classes { internal class NsPlaceholder { } }
namespace RT_Port_Types { internal class NsPlaceholder { } }
namespace SimDevIntContracts { internal class NsPlaceholder { } }
namespace RT_Graphic_Classes.Types { internal class NsPlaceholder { } }
