// Namespaces the System Design editor imports without using a type from them.
namespace Melnotro.Designer.SystemDesign.Common.Collections { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Common { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Document { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Extensions { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.External { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Geometry { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Infrastructure.Mapping { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Interfaces { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Primitives { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.UI { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.WireHarness { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.External.Extensions { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Geometry.Line { internal class NsPlaceholder { } }
namespace Melnotro.Designer.SystemDesign.Common.Primitives.Drawing { internal class NsPlaceholder { } }
