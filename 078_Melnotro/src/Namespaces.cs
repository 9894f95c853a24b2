// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace CCAPI_Document { }
namespace One_Click_Assembly { }
namespace Melnotro.AEOAPI.Utils.Legacy { }
namespace Melnotro.Infrastructure.Components.Resolvers { }
namespace Melnotro.Infrastructure.Composition.Extensions { }
namespace Melnotro.Infrastructure.IO.Modularity { }
namespace Melnotro.Infrastructure.Security { }
namespace Melnotro.MaterialLibrary.Module.DataStrorage { }
namespace Melnotro.MaterialLibrary.Module.Models.TableView { }
namespace Melnotro.MaterialLibrary.Module.Services { }
namespace Melnotro.MaterialLibrary.Module.Settings.SystemOptions.Authentication { }
namespace Melnotro.MaterialLibrary.Module.Settings.SystemOptions.Help { }
namespace Melnotro.MaterialLibrary.Module.Settings.SystemOptions.LibraryData { }
namespace Melnotro.MaterialLibrary.Module.Settings.SystemOptions.Search { }
namespace Melnotro.MaterialLibrary.Module.Views.Details { }
namespace Melnotro.MaterialLibrary.Module.Views.LibraryExplorer { }
