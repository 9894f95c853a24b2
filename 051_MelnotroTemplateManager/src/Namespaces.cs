// Namespaces the code imports whose types are not in the code base; nothing from them is used.
namespace EDP_Utilities { internal class NsPlaceholder { } }
namespace TripleS.ViewModels { internal class NsPlaceholder { } }
namespace TripleS.ViewModels.DataItems { internal class NsPlaceholder { } }
namespace RT_ObjectIterator { internal class NsPlaceholder { } }
namespace RT_Front { internal class NsPlaceholder { } }
namespace Melnotro.Edp.CoreComponents.Interfaces { internal class NsPlaceholder { } }
namespace Melnotro.TemplateManager.Forms { internal class NsPlaceholder { } }
namespace Melnotro.TemplateManager.Forms.Properties { internal class NsPlaceholder { } }
namespace Melnotro.TemplateManager.UI { internal class NsPlaceholder { } }
namespace Melnotro.TemplateManager.DataProviders.Interfaces { internal class NsPlaceholder { } }
