// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.Sch.SignalCreator.Collectors { }
namespace Melnotro.Sch.Core.Driver { }
namespace Melnotro.Dxp.Common { }
namespace Melnotro.Dxp.Interfaces.Enum { }
