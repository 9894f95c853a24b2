// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.ExtensibleLibraries.Abstractions { }
namespace Melnotro.LayerStackManager.Abstractions { }
