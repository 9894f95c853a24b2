// Namespaces the callers import without using a type from them.
namespace Melnotro.Controls.Wpf.Settings.SettingsDataContracts { internal class NsPlaceholder { } }
namespace Melnotro.Controls.Wpf.Drag { internal class NsPlaceholder { } }
namespace Melnotro.Controls.Wpf.ViewModels.TreeView { internal class NsPlaceholder { } }
namespace Melnotro.Controls.Wpf.GridControlColumns { internal class NsPlaceholder { } }
namespace Melnotro.Controls.Wpf.Command { internal class NsPlaceholder { } }
namespace Melnotro.Controls.Wpf.Behaviors { internal class NsPlaceholder { } }
