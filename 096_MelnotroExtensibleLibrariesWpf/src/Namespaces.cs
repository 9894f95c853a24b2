// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.ExtensibleLibraries.Abstractions { }
namespace Melnotro.ExtensibleLibraries.Implementation { }
namespace Melnotro.Infrastructure.Controls { }
namespace Melnotro.Infrastructure.Mapping.AutoMapper.Extensions { }
