// Namespaces the files import (using) but take no type from; declared here so the imports resolve.
namespace Melnotro.Comments.UI.Styles { }
namespace Melnotro.Comments.UI.Configuration { }
namespace Melnotro.Comments.UI.Services { }
namespace Melnotro.Comments.UI.Utilities.Logs { }
namespace Melnotro.Comments.UI.Utilities.Telemetry { }
namespace Melnotro.Comments.UI.Utilities.Tracking { }
namespace Melnotro.Comments.Contracts.DartsService { }
namespace Melnotro.Comments.UI.Services.DialogServices { }
