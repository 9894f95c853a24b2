// Namespaces the callers import without using a type from them.
namespace Melnotro.Infrastructure.Wpf.Windows.Properties { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Controls.Notifications { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Interactivity.Confirmation { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Implementation { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.ViewModels { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Units { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Styling { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Settings { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Mvc { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Messaging { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Events { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Discovery { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Converters { internal class NsPlaceholder { } }
namespace Melnotro.Infrastructure.Wpf.Common { internal class NsPlaceholder { } }
