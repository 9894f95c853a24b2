// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.Validation { }
namespace Melnotro.Infrastructure.Logging { }
namespace Melnotro.LayerStackManager.Behaviors { }
namespace Melnotro.LayerStackManager.Services.FeatureServices { }
