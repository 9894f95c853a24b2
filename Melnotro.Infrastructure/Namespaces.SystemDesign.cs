// Namespaces the System Design editor imports without using a type from them.
namespace Melnotro.Infrastructure.Commands.Attributes { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.Commands { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.ComponentModel { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.Extensions { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.Messages.Changes { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.Messages.Factories { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.Messages.Infos { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.ObjectExpressions { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Diagnosing { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Generics { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Helpers { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Implementation.Assistants { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Log { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Services { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Commands.Commands.Base { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Diagnosing.ExceptionHandling { internal class NsPlaceholder { } }
