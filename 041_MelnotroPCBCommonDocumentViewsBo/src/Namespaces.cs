// Namespaces the code imports whose types are not in the code base; nothing from them is used.
namespace Melnotro.PCB.Common.DocumentViews.Infra { internal class NsPlaceholder { } }
namespace Melnotro.PCB.Common.DocumentViews.BoardConfiguration.Commands { internal class NsPlaceholder { } }
namespace Melnotro.PCB.Common.ServiceLogic.ComponentLibrary { internal class NsPlaceholder { } }
namespace Melnotro.Dxp.Common.Models { internal class NsPlaceholder { } }
namespace Melnotro.Dxp.Commands { internal class NsPlaceholder { } }
namespace Melnotro.Dxp.Controls { internal class NsPlaceholder { } }
namespace Melnotro.Dxp.Controls.Wpf { internal class NsPlaceholder { } }
namespace Melnotro.Dxp.Managers { internal class NsPlaceholder { } }
namespace RT_ClientServerInterface.Enums { internal class NsPlaceholder { } }
namespace RT_ClientServerInterface.GuiManager { internal class NsPlaceholder { } }
namespace RT_Engine { internal class NsPlaceholder { } }
