// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.Collections { }
namespace Melnotro.ExtensibleLibraries.Abstractions { }
namespace Melnotro.ExtensibleLibraries.Data { }
namespace Melnotro.ExtensibleLibraries.Utils { }
namespace Melnotro.ExtensibleLibraries.Service.Persistence { }
namespace Melnotro.Data.Dimensional.Units.Metric { }
namespace Melnotro.Infrastructure.Data.Dimensional.Serialization { }
namespace Melnotro.Infrastructure.Security { }
namespace Melnotro.Infrastructure.Serialization { }
