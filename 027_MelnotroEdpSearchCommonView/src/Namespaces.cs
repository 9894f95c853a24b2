// Namespaces this part's files import although nothing of theirs is used.
namespace Melnotro.Edp.Search.Common.View.ViewModels.Tasks { internal class NsPlaceholder { } }
namespace Melnotro.Edp.Search.Common.View.ViewModels.Update { internal class NsPlaceholder { } }
namespace Melnotro.Edp.Search.Common.View.ViewModels.Filters.EqualityComparers { internal class NsPlaceholder { } }
namespace Melnotro.Edp.Search.Common.View.Services.Facades { internal class NsPlaceholder { } }

namespace Melnotro.Edp.Common { internal class NsPlaceholder { } }
