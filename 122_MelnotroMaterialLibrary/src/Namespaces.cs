// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.Common.Presentation.Settings { }
namespace Melnotro.Common.Transaction { }
namespace Melnotro.ExtensibleLibraries.InteractionServices { }
namespace Melnotro.Infrastructure.Composition.Extensions { }
